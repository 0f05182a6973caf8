/*
 * Each frame eases the object toward targetPosition with Vector3.SmoothDamp, over about 0.5
 * seconds and at most 600 units per second; velocity carries over between frames.
 */
using UnityEngine;

namespace cs
{
    public class DragCard : MonoBehaviour
    {
        public Vector3 targetPosition = new Vector3(10f, 0f, 0f);
        public Vector3 velocity = new Vector3(500f, 0f, 0f);

        public void Update()
        {
            var pos = this.transform.position;
            this.transform.position = Vector3.SmoothDamp(pos, targetPosition, ref velocity, 0.5f, 600f);
        }
    }
}
