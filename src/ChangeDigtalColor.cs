/*
 * Only holds an Inspector-assigned array of materials and has no logic.
 */
using UnityEngine;

public class ChangeDigtalColor : MonoBehaviour {

    public Material[] myMaterials;

}
