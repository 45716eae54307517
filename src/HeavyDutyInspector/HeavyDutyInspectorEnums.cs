/*
 * Enums for text alignment, comment severity, path formatting options, and box or line styles.
 */
namespace HeavyDutyInspector
{
	public enum Alignment
	{
		Left,
		Center,
		Right
	}

	public enum CommentType
	{
		Error,
		Info,
		None,
		Warning
	}

	public enum PathOptions
	{
		RelativeToAssets,
		RelativeToResources,
		FilenameOnly
	}

	public enum Style
	{
		Box,
		Line
	}
}
