/*
 * Declares a component with no behaviour beyond an empty constructor.
 */
using UnityEngine;

public class TopOnTriggerEnter : MonoBehaviour 
{
	public TopOnTriggerEnter()
	{
	}
}
