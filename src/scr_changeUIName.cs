/*
 * Passes the sprite at a given index in Sprites to btnHandler as the new UI name; the index must
 * be in range.
 */
using System.Collections.Generic;
using UnityEngine;


public class scr_changeUIName : MonoBehaviour
{
    public List<Sprite> Sprites;
    public scr_buttonHandler btnHandler;

    public void SetName(int index)
    {
        btnHandler.ChangeUIName(Sprites[index]);
    }
}
