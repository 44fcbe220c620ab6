/*
 * Describes one object to place on the pitch: an id, a prefab, a parent container, a position and
 * a turn about the vertical axis. Generate spawns a clone of the prefab from these values, and
 * Reset later puts that same clone back, so Generate must have produced a clone before Reset is
 * called. Spawned players take their name, number, highlight and strip from playerInfo, and a ball
 * spawned inside a player becomes that player's ball.
 */
using UnityEngine;

public class PitchObjectInitiliser : ScriptableObject
{

    /// <summary>
    /// Rotation is not set here, so clones built this way face the default direction of 0 degrees.
    /// </summary>
    public PitchObjectInitiliser(int id, GameObject container, GameObject prefab, Vector3 position)
    {
        this.id = id;
        this.container = container;
        this.prefab = prefab;
        this.position = position;
    }

    public PitchObjectInitiliser(int id, GameObject container, GameObject prefab, Vector3 position, float rotation)
    {
        this.id = id;
        this.container = container;
        this.prefab = prefab;
        this.position = position;
        this.rotation = rotation;
    }

    public int id { get; private set; }
    public GameObject prefab { get; private set; }
    public Vector3 position { get; set; }
    public float rotation { get; set; }
    public GameObject container { get; set; }
    public GameObject clone { get; private set; }
    public PlayerInfo playerInfo { get; set; }

    public void Generate()
    {
        // With no prefab nothing is spawned and clone stays unset.
        if (prefab == null)
        {
            return;
        }
        clone = Instantiate(prefab) as GameObject;

        clone.transform.parent = container.transform;
        clone.transform.position = position;
        // Rotation is in degrees about the world Y axis, so a value of 90 gives a quarter turn.
        clone.transform.rotation = Quaternion.AngleAxis(rotation, new Vector3(0, 1, 0));

        if (clone.CompareTag("Player"))
        {
            var player = clone.GetComponent<Player>();
            if (playerInfo != null)
            {
                player.home = playerInfo.home;
                // A null name becomes an empty string.
                player.playerName = string.IsNullOrEmpty(playerInfo.name) ? string.Empty : playerInfo.name;
                player.playerNumber = playerInfo.num;
                player.Highlight(playerInfo.playerHighlighter);
                player.touchlineConnected = playerInfo.touchlineConnector;
                player.showPlayerName = ObjectManager.pitchManager.showPlayerName;
                player.showPlayerNumber = ObjectManager.pitchManager.showPlayerNo;
                
                // Only when customStrip is set are the colour and type applied; otherwise the
                // prefab's own strip stays.
                if (playerInfo.customStrip)
                {
                    ObjectManager.stripManager.SetStripColour(player, playerInfo.customStripColor);
                    ObjectManager.stripManager.SetStripType(player, playerInfo.customStripType);
                }
            }
            else
            {
                // Without playerInfo the player gets an empty name and number 1.
                player.playerName = string.Empty;
                player.playerNumber = 1;
            }
        }
        // If we've generated a ball and the container for it was a player then we stick the ball to said player
        else if (container.CompareTag("Player") && clone.CompareTag("Ball"))
        {
            var player = container.GetComponent<Player>();
            player.ball = clone;
        }

        if (clone.GetComponent<PitchObject>())
        {
            // The clone's PitchObject is given the same id as this initialiser.
            clone.GetComponent<PitchObject>().id = id;
        }
    }

    public void Reset()
    {
        if (clone.GetComponent<PitchObject>())
        {
            clone.GetComponent<PitchObject>().Reset();

            clone.transform.parent = container.transform;

            // A clone parented to a player does not get its stored position back.
            if (!container.CompareTag("Player"))
            {
                clone.transform.position = position;
            }
            else if (container.CompareTag("Player") && clone.CompareTag("Ball"))
            {
                var player = container.GetComponent<Player>();
                player.ball = clone;
            }
            clone.transform.rotation = Quaternion.AngleAxis(rotation, new Vector3(0, 1, 0));
        }
    }
}
