using UnityEngine;

public class BoxPos  {

	/// <summary>
	/// Gets or sets the identifier.旋转中心ID，-1为不旋转。
	/// </summary>
	/// <value>
	/// The identifier.
	/// </value>
	public int id =-1;
	public float angle= -1;
	public int StepId =-1;
	/// <summary>
	/// During replay these entries only add a "-" label and do no rotation.
	/// </summary>
	public bool isItween;
	/// <summary>
	/// Read only by demo playback.
	/// </summary>
	public string stepEx=string.Empty;
}
