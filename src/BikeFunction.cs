/*
 * A Transport that, when exploded, destroys its whole GameObject at once.
 */
using UnityEngine;

public class BikeFunction : Transport, IExplodable
{
    [HideInInspector]
    public GameObject[] PlayerSkins;

    public void Explode()
    {
        Destroy(gameObject);
    }
}
