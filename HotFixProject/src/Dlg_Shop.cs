/*
 * An empty MonoBehaviour whose constructor does nothing.
 */
using UnityEngine;

public class Dlg_Shop: MonoBehaviour
{
    public Dlg_Shop()
    {

    }
}
