/*
 * Stores a list of integers and a rotate code string, which defaults to "F", as component fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowControl : MonoBehaviour {
    public List<int> ListIndex = new List<int>();
    public string RotateCode = "F";
}
