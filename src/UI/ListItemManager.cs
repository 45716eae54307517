/*
 * An empty component with no fields or methods.
 */
using UnityEngine;

namespace UI
{
	public class ListItemManager : MonoBehaviour
	{
	}
}
