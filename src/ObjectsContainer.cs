/*
 * Every 25 seconds, starting 25 seconds after Start, re-creates any missing item from
 * childrenPrefabs at the position its matching child had at Start, matched through
 * ThrowableObject.Index.
 */
namespace Zalmera
{
    using UnityEngine;
    using System;

    public class ObjectsContainer : MonoBehaviour
    {
        public Transform[] childrenPrefabs;
        private Vector3[] initPos;

        private void Start()
        {
            initPos = new Vector3[childrenPrefabs.Length];
            for (int i = 0; i < childrenPrefabs.Length; i++) {
                // Child i is taken as the start point for prefab i, so the container needs at
                // least as many children as prefabs, in the same order.
                initPos[i] = transform.GetChild(i).position;
            }


            InvokeRepeating("CheckForNewItem", 25f,25f);
        }
        private void CheckForNewItem()
        {
            ThrowableObject[] throwableObjects = GetComponentsInChildren<ThrowableObject>(true);
            // Inactive children count too; with 3 prefabs and items with Index 0 and 2 present,
            // only prefab 1 is spawned.
            if (throwableObjects.Length < childrenPrefabs.Length) {
                for (int i = 0; i < childrenPrefabs.Length; i++) {
                    bool found = false;
                    foreach (ThrowableObject item in throwableObjects) {
                        if (item.Index == i) {
                            found = true;
                        }
                    }
                    if (!found) {
                        Transform newChild = Instantiate(childrenPrefabs[i]);
                        newChild.transform.position = initPos[i];
                        newChild.GetComponent<PickController>().MainSprite.color = new Color(1,1,1,0);
                        newChild.GetComponent<PickController>().ParentObj = transform;
                        newChild.GetComponent<ThrowableObject>().Respawn();
                    }
                }
            }
        }
    }
}
