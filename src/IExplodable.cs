/*
 * Declares a contract for anything that can be told to explode.
 */
using UnityEngine;

interface IExplodable
{
    void Explode();
}
