using UnityEngine;

public class FitBackGround : MonoBehaviour
{
	Sprite bgImage;

	void Awake()
	{
		// Sprite is an asset, not a component, so this lookup finds nothing.
		bgImage = GetComponent<Sprite>();
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
