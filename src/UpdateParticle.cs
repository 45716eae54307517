using UnityEngine;

/// <summary>
/// 粒子特效更新
/// </summary>
public class UpdateParticle : MonoBehaviour {

	// Use this for initialization
    private void Awake()
    {
        // Hides the object as soon as it wakes; something else must activate it.
        this.gameObject.SetActive(false);
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
