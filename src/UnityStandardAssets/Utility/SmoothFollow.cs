/*
 * Moves a follow camera after targets have moved each frame. Its yaw eases toward the target's yaw
 * and its height toward the target's height plus height. The camera is placed distance units
 * behind the target along the eased yaw, then turned to look at the target.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;
        [SerializeField]
        private float distance = 10f;
        [SerializeField]
        private float height = 5f;

        private void Start()
        {
        }

        private void LateUpdate()
        {
            if (!target)
                return;
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;
            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;
            // The blend factor is damping times deltaTime; e.g. damping 2 at 60 fps closes about
            // 3% of the gap each frame, and damping 0 freezes the yaw. LerpAngle takes the short
            // way across 0 and 360 degrees.
            float smoothedAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
            float smoothedHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            Quaternion currentRotation = Quaternion.Euler(0.0f, smoothedAngle, 0.0f);
            transform.position = target.position;
            transform.position -= currentRotation * Vector3.forward * distance;
            // Only y is replaced by the eased height; x and z come from the orbit position worked
            // out just above.
            transform.position = new Vector3(transform.position.x, smoothedHeight, transform.position.z);
            transform.LookAt(target);
        }
    }
}
