/*
 * Serializable containers for inspector data. Each one pairs an enum type value with an array of
 * dialog names, menu names, load objects or tip objects, and UIInterface itself has no members.
 */
using UnityEngine;
using System;

namespace UI
{
	public class UIInterface
	{

    }

	[Serializable]
	public class DialogContainer {
		public DialogType type;
		public DialogName[] dialogItems;
	}

	[Serializable]
	public class MenuContainer {
		public MenuType type;
		public MenuName[] menuItems;
	}

    [Serializable]
    public class LoadContainer {
        public LoadType type;
        public GameObject[] loadItems;
    }

    [Serializable]
    public class TipContainer {
        public TipType type;
        public GameObject[] items;
    }
}
