/*
 * Creates one random floor prefab as a child of this object, at a random x along the bottom.
 */
using UnityEngine;

public class floormanager : MonoBehaviour
{
    [SerializeField]private GameObject[] floorprefab;

    public void spawnfloor()
    {
        GameObject newfloor = Instantiate(floorprefab[Random.Range(0, floorprefab.Length)],transform);
        newfloor.transform.position = new Vector3(-Random.Range(-14,14),-14,0);
    }
}
