/*
 * Makes a muzzle flash flicker: every frame it gets a random uniform scale from 5 to 30 and an
 * added roll of 15 to 70 degrees.
 */
using System;
using UnityEngine;
public class MuzzleFlash_FA : MonoBehaviour
{
    private void Start()
    {
    }
    private void Update()
    {
        base.transform.localScale = Vector3.one * UnityEngine.Random.Range(5f, 30f);
        base.transform.Rotate(0f, 0f, UnityEngine.Random.Range(15f, 70f));
    }
}
