/*
 * An empty component: it adds no fields and no behaviour to its object.
 */
using UnityEngine;

public class scr_message : MonoBehaviour
{
}
