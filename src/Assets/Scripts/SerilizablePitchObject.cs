/*
 * Turns a placed pitch object into a plain record for the session file and back: Create copies its
 * id, prefab name, position, rotation, its holder's id and, for a player, its details; GetPoi
 * loads the prefab again by name and builds a new initialiser inside the given container.
 */
using UnityEngine;

// A pitch object in the session file: its id, the prefab (found again by name), where it stands, the player's details
// and the id of the player holding it
public class SerilizablePitchObject
{
	public int id;
	public string prefabName;
	public Vector3 position;
	public float rotation;
	/// <summary>
	/// Stays 0 unless the container is tagged Player.
	/// </summary>
	public int parentId;
	public PlayerInfo playerInfo;

	public static SerilizablePitchObject Create(PitchObjectInitiliser pitchObject)
	{
		SerilizablePitchObject item = new SerilizablePitchObject();
		item.id = pitchObject.id;
		item.prefabName = pitchObject.prefab.name;
		item.position = pitchObject.position;
		item.rotation = pitchObject.rotation;
		if (pitchObject.container.CompareTag("Player")) {
			item.parentId = pitchObject.container.GetComponent<Player>().id;
		}

		Player player = pitchObject.clone.GetComponent<Player>();
		// Objects without a Player component keep playerInfo null, and GetPoi hands that null on.
		if (player != null) {
			item.playerInfo = new PlayerInfo();
			item.playerInfo.home = player.home;
			item.playerInfo.num = player.playerNumber;
			item.playerInfo.name = player.playerName;
			item.playerInfo.customStrip = player.customStrip;
			item.playerInfo.customStripColor = player.customStripColor;
			item.playerInfo.customStripType = player.customStripType;
			item.playerInfo.touchlineConnector = player.touchlineConnected;
			item.playerInfo.playerHighlighter = player.playerHighlighted;
			if (player.connectorPlayer) {
				item.playerInfo.playerConnectorToId = player.connectorPlayer.toPlayer.id;
			}
		}
		return item;
	}

	public PitchObjectInitiliser GetPoi(GameObject container)
	{
		// Resources.Load finds the prefab only under a Resources folder; otherwise, or for an
		// asset that is not a GameObject, prefab is null.
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		PitchObjectInitiliser pitchObject = new PitchObjectInitiliser(id, container, prefab, position, rotation);
		pitchObject.playerInfo = playerInfo;
		return pitchObject;
	}
}
