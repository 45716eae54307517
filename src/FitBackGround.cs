using UnityEngine;
using UnityEngine.UI;

public class FitBackGround : MonoBehaviour
{
	Image bgImage;

	void Awake()
	{
		bgImage = GetComponent<Image>();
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
