/*
 * Waits 0.1 seconds after Start, then loads the MainMenuEff prefab from Resources. It instantiates
 * the prefab under this transform at local position zero and unit scale.
 */
using System.Collections;
using UnityEngine;

namespace UI
{
    public class MainMenuEffect : MonoBehaviour
    {
        void Start()
        {
            StartCoroutine(LoadEffect()); 
        }
        IEnumerator LoadEffect()
        {
            yield return new WaitForSeconds(0.1f);
            GameObject itemObj = Resources.Load<GameObject>("MainMenuEff");
            GameObject insObj = Instantiate(itemObj);
            insObj.transform.SetParent(transform);

            insObj.transform.localPosition = Vector3.zero;
            insObj.transform.localScale = new Vector3(1, 1, 1);
        }
    }

}
