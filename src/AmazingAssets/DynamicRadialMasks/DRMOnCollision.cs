/*
 * On a physics collision, passes the first contact point and this component's mask settings to a
 * pool, which builds its own item from them.
 */
using UnityEngine;

namespace AmazingAssets.DynamicRadialMasks
{
    public class DRMOnCollision : MonoBehaviour
    {
        public DRMAnimatableObjectsPool drmObjectPool;
        public DRMAnimatableObject drmObject = new DRMAnimatableObject();



        private void OnCollisionEnter(Collision collision)
        {
            if (collision != null && collision.contacts != null && collision.contacts.Length > 0)
                drmObjectPool.AddItem(collision.contacts[0].point, drmObject);
        }


        void Reset()
        {
            // Unity calls Reset when the component is added or reset in the editor, which restores
            // drmObject's settings.
            drmObject.Reset();
        }
    }
}
