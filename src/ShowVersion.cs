/*
 * Empty component: its constructor, Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowVersion : MonoBehaviour 
{
    public ShowVersion()
    {
    }
    void Start () 
    {
	}
	void Update () 
    {
	}
}
