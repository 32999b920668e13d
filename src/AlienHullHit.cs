/*
 * Flashes the sprite's material white and red when another 2D collider enters this object's
 * trigger, and finishes on white; the isHit flag stops a second flash from starting while one is
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class AlienHullHit : MonoBehaviour
{
    private bool isHit;
    SpriteRenderer spriteRendererCmpt;
    void Start()
    {
        spriteRendererCmpt = gameObject.GetComponent<SpriteRenderer>();

    }


    // logic for sprite update
    IEnumerator OnTriggerEnter2D(Collider2D other)
    {

        if (!isHit && spriteRendererCmpt != null)
        {
            isHit = true;

            // There are three white-then-red cycles at 0.1 s per colour, so one hit flashes for
            // about 0.6 s before isHit clears.
            for (int n = 0; n < 3; n++)
            {
                GetComponent<Renderer>().material.color = Color.white;
                yield return new WaitForSeconds(.1f);
                GetComponent<Renderer>().material.color = Color.red;
                yield return new WaitForSeconds(.1f);
            }
            GetComponent<Renderer>().material.color = Color.white;
            isHit = false;


        }


    }






}
