/*
 * Inspector data pairing a skin name with a material; it has no behaviour.
 */
using UnityEngine;

public class str_name : MonoBehaviour {
    public string skinName;
    public Material mat_ps;
}
