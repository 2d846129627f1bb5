/*
 * Keeps a reusable list of copies of pooledObject: Start makes pooledAmount inactive copies under
 * the object tagged BulletPool, and GetPooledObject hands out the first inactive one.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pool : MonoBehaviour
{   
    public GameObject pooledObject;
    public int pooledAmount;
    List<GameObject> pooledObjects;

    // Start is called before the first frame update
    void Start()
    {   //sets the bullet pool 
        pooledObjects = new List<GameObject>();
        for(int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
            obj.transform.parent = GameObject.FindGameObjectWithTag("BulletPool").transform;
        }
    }

    public GameObject GetPooledObject()
    {
        for(int i = 0; i < pooledObjects.Count; i++)
        {
            // An object returned from this loop is still inactive, so the caller must activate it.
            if(!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        // When every copy is in use the pool grows: the new copy is already active, is added to
        // the list and is not parented.
        GameObject obj =  Instantiate(pooledObject);
        obj.SetActive(true);
        //implements pooling feature for the enemy's bullets 
        pooledObjects.Add(obj);
        return obj;
    }
}
