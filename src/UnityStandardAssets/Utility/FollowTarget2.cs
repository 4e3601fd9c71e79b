using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Keeps this object on the target's position, e.g. the player's arrow on the minimap.
    /// </summary>
    public class FollowTarget2 : MonoBehaviour
    {
        public Transform target;

        private void LateUpdate()
        {
            if (!target)
                return;
            transform.position = target.position;
        }
    }
}
