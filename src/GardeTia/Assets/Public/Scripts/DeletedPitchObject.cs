using System.Collections.Generic;

// A deleted pitch object kept on the undo stack with its actions and the ball it held
public class DeletedPitchObject
{
	public List<PlayerAction> actions;
	public PitchObjectInitiliser pitchObject;
	public PitchObjectInitiliser ballObject;
}
