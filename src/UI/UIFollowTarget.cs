/*
 * In each LateUpdate, maps Target's world position through the main camera's viewport into the UI
 * camera's world space, then floors local x and y and zeroes z.
 */
using UnityEngine;

namespace UI
{
	public class UIFollowTarget : MonoBehaviour
	{
		[HideInInspector]
		public Transform Target;        // Target to follow
		private Transform mTrans;
		private Vector3 tempPos;
			
		void Awake ()
		{
			mTrans = transform;
		}
		
		void LateUpdate ()
		{
			if (Target == null) {
				return;
			}
			tempPos = Camera.main.WorldToViewportPoint (Target.position);
			mTrans.position = UICamera.Instance.Camera.ViewportToWorldPoint (tempPos);
			tempPos = mTrans.localPosition;
			tempPos.x = Mathf.FloorToInt (tempPos.x);
			tempPos.y = Mathf.FloorToInt (tempPos.y);
			tempPos.z = 0f;
			mTrans.localPosition = tempPos;
		}
		
		bool isTargetVisible (Vector3 pos)
		{
			// A viewport point counts as visible when z is above 0, meaning it is in front of the
			// camera, and x and y lie strictly between 0 and 1.
			return pos.z > 0f && (pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f);
		}
	}
}
