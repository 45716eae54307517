/*
 * Lets the player spin the object named "SelectHero" around its Y axis by dragging the mouse
 * sideways while the cursor is over something on the "11_SelectHero" physics layer. Each frame a
 * ray from the main camera is tested against that layer. Pressing records the starting rotation
 * and mouse x, and while the button is held the Y angle is smoothed toward the starting angle plus
 * half the horizontal drag distance.
 */
using UnityEngine;

namespace UI
{
    public class ShowRotate : MonoBehaviour
    {
        private Transform TargetRotate;
        private Vector3 HeroRotation;
        private float HeroRotateX;
        private float HeroRotateY;
        private float currentSpeed;      
        private bool IsPress;
        private Ray ray;
        private bool ClickSelectHero;

        void Start()
        {            
            TargetRotate = GameObject.Find("SelectHero").transform;
            this.HeroRotation = TargetRotate.localEulerAngles;
        }

        void Update()
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            ClickSelectHero = Physics.Raycast(ray, Mathf.Infinity, LayerMask.GetMask(new string[] { "11_SelectHero" }));
            if (Input.GetMouseButtonUp(0))
            {
                Debug.Log("=====>>" + Input.GetMouseButtonUp(0));
                // Only releasing the button clears IsPress; moving off the layer pauses the
                // rotation but leaves IsPress set.
                this.IsPress = false;
            }

            if (Input.GetMouseButton(0) && ClickSelectHero)
            {
                this.IsPress = true;
            }

            if (Input.GetMouseButtonDown(0) && ClickSelectHero)
            {
                this.HeroRotation = TargetRotate.localEulerAngles;
                this.HeroRotateX = Input.mousePosition.x;
            }

            if (this.IsPress && ClickSelectHero)
            {
                // Dragging left increases the angle: e.g. pressing at x 500 and moving to x 300
                // gives an offset of (500 - 300) / 2 = 100 degrees.
                HeroRotateY = (HeroRotateX - Input.mousePosition.x) / 2;
                float angle = 0.0f;
                angle = Mathf.SmoothDampAngle(TargetRotate.localEulerAngles.y, HeroRotation.y + HeroRotateY, ref currentSpeed, 0.1f);
                HeroRotateY = (HeroRotateX - Input.mousePosition.x) / 2;
                TargetRotate.localEulerAngles = new Vector3(HeroRotation.x, angle, HeroRotation.z);
            }
        }
    }

}
