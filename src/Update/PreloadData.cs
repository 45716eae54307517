/*
 * A ScriptableObject asset holding lists of atlas, UI font, font, UGUI and music names.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Update
{
	[System.Serializable]
	public class PreloadData : ScriptableObject
	{
		public List<string> atlasName;

		public List<string> uiFontName;

		public List<string> fontName;

		public List<string> uguiName;

        public List<string> musicName;
	}
}
