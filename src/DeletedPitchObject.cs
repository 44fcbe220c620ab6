using System.Collections.Generic;

// A deleted pitch object kept on the undo stack with its actions, the actions chained to them, and the ball it held
public class DeletedPitchObject
{
	public List<PlayerAction> actions;
	public PitchObjectInitiliser pitchObject;
	/// <summary>
	/// Kept apart from pitchObject, since a ball is a pitch object of its own.
	/// </summary>
	public PitchObjectInitiliser ballObject;
}
