/*
 * Keeps each team's kit colour and pattern and loads matching kit textures from Resources, either
 * onto the shared materials for a whole side or onto one player's own material. The team setters
 * store the new value and then re-texture the five outfield materials of that side. The per-player
 * setters mark the player as custom, take the attribute they do not change from the team, and give
 * that player a fresh material. Both paths end in the four-argument SetStripTexture, which builds
 * a resource path from colour, pattern and player type. Start sets the match defaults; before it
 * runs, the properties hold the first enum values.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
public class StripManager : MonoBehaviour 
{
	/// <summary>
	/// Home-side materials; the plain, b, c, d and e strips are textured for PlayerType1 to
	/// PlayerType5 in that order, and Shape and Select take the side's tint.
	/// </summary>
	public Material Player1Strip;
	public Material Player1bStrip;
	public Material Player1cStrip;
	public Material Player1dStrip;
	public Material Player1eStrip;
	public Material Player1gStrip;
	public Material Player1Shape;
	public Material Player1Select;
	
	public Material Player2Strip;
	public Material Player2bStrip;
	public Material Player2cStrip;
	public Material Player2dStrip;
	public Material Player2eStrip;
	public Material Player2gStrip;
	public Material Player2Shape;
	public Material Player2Select;
	
	/// <summary>
	/// Team state read whenever a strip texture is rebuilt; it changes only through the bool-taking
	/// setters.
	/// </summary>
	public StripColor Team1Color {get; private set;}
	public StripType Team1Type {get; private set;}
	public StripColor Team2Color {get; private set;}
	public StripType Team2Type {get; private set;}
	// Use this for initialization
	void Start () 
	{
		Team1Color = StripColor.Orange;
		Team1Type = StripType.Plain;
		
		Team2Color = StripColor.Black;
		Team2Type = StripType.Stripe;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void SetStripColour(bool home, StripColor color)
	{
		if (home)
			Team1Color = color;
		else
			Team2Color = color;
		// The goalkeeper texture depends on both teams, so it is re-picked on every colour change
		// of either side, and only the away goalkeeper material is updated.
		if (Team1Color == StripColor.Red || Team2Color == StripColor.Red)
		{
			Player2gStrip.mainTexture = (Texture)Resources.Load("kits/goalkeeper/kits/kit3");
		}
		else
		{
			Player2gStrip.mainTexture = (Texture)Resources.Load("kits/goalkeeper/kits/kit1");
		}
		// Only the side whose colour changed is re-textured; the other side's materials are left
		// as they are.
		if (home)
		{
			SetStripTexture(Player1Strip, Player.PlayerTypes.PlayerType1, true);
			SetStripTexture(Player1bStrip, Player.PlayerTypes.PlayerType2, true);
			SetStripTexture(Player1cStrip, Player.PlayerTypes.PlayerType3, true);
			SetStripTexture(Player1dStrip, Player.PlayerTypes.PlayerType4, true);
			SetStripTexture(Player1eStrip, Player.PlayerTypes.PlayerType5, true);
			
			// The shape and selection materials are tinted with the same colour, taken from the
			// team colour just stored.
			Player1Shape.color = GetSelectionColor(true);
    		Player1Select.color = GetSelectionColor(true);
		}
		else
		{
			SetStripTexture(Player2Strip, Player.PlayerTypes.PlayerType1, false);
			SetStripTexture(Player2bStrip, Player.PlayerTypes.PlayerType2, false);
			SetStripTexture(Player2cStrip, Player.PlayerTypes.PlayerType3, false);
			SetStripTexture(Player2dStrip, Player.PlayerTypes.PlayerType4, false);
			SetStripTexture(Player2eStrip, Player.PlayerTypes.PlayerType5, false);
			
			Player2Shape.color = GetSelectionColor(false);
    		Player2Select.color = GetSelectionColor(false);
		}
	}
	
	/// <summary>
	/// Colours one player only; goalkeepers are skipped and keep their normal kit.
	/// </summary>
	public void SetStripColour(Player player, StripColor color)
	{
		if (player.type == Player.PlayerTypes.Goalkeeper)
			return;
		// On the first custom change the player inherits the team's current pattern, so only the
		// colour differs from teammates.
		if (!player.customStrip)
		{
			player.customStrip = true;
			player.customStripType = (player.home ? Team1Type : Team2Type);
		}
		player.customStripColor = color;
		UpdateCustomStrip(player);
	}
	
	public void SetStripType(bool home, StripType type)
	{
		if (home)
			Team1Type = type;
		else
			Team2Type = type;
		if (home)
		{
			SetStripTexture(Player1Strip, Player.PlayerTypes.PlayerType1, true);
			SetStripTexture(Player1bStrip, Player.PlayerTypes.PlayerType2, true);
			SetStripTexture(Player1cStrip, Player.PlayerTypes.PlayerType3, true);
			SetStripTexture(Player1dStrip, Player.PlayerTypes.PlayerType4, true);
			SetStripTexture(Player1eStrip, Player.PlayerTypes.PlayerType5, true);
		}
		else
		{
			SetStripTexture(Player2Strip, Player.PlayerTypes.PlayerType1, false);
			SetStripTexture(Player2bStrip, Player.PlayerTypes.PlayerType2, false);
			SetStripTexture(Player2cStrip, Player.PlayerTypes.PlayerType3, false);
			SetStripTexture(Player2dStrip, Player.PlayerTypes.PlayerType4, false);
			SetStripTexture(Player2eStrip, Player.PlayerTypes.PlayerType5, false);
		}
	}
	
	/// <summary>
	/// Mirror of the per-player colour setter: on first use it copies the team colour and then sets
	/// only the pattern.
	/// </summary>
	public void SetStripType(Player player, StripType type)
	{
		if (player.type == Player.PlayerTypes.Goalkeeper)
			return;
		if (!player.customStrip)
		{
			player.customStrip = true;
			player.customStripColor = (player.home ? Team1Color : Team2Color);
		}
		player.customStripType = type;
		UpdateCustomStrip(player);
	}
	
	/// <summary>
	/// Replaces the player's kit material with a new Diffuse material built from the player's
	/// custom colour and pattern; only the first material whose name contains body, kit or referee
	/// is swapped.
	/// </summary>
	private void UpdateCustomStrip(Player player)
	{
		Transform playerModel = player.transform.Find("PlayerModel").GetChild(1);
		Material[] materials = playerModel.renderer.materials;
		for (int i=0; i < materials.Length; i++)
		{
			if (materials[i].name.ToLower().Contains("body") || materials[i].name.ToLower().Contains("kit") || materials[i].name.ToLower().Contains("referee"))
			{
				Material strip = new Material(Shader.Find("Diffuse"));
				strip.name = playerModel.renderer.materials[i].name;
				SetStripTexture(strip, player.type, player.customStripColor, player.customStripType);
				materials[i] = strip;
				// Renderer.materials hands back an array, so the changed array must be assigned
				// back for the new material to show.
				playerModel.renderer.materials = materials;
				break;
			}
		}
	}
	
	private void SetStripTexture(Material strip, Player.PlayerTypes playerType, bool home)
	{
		SetStripTexture(strip, playerType, home ? Team1Color : Team2Color, home ? Team1Type : Team2Type);
	}
	
	/// <summary>
	/// Builds the resource path and loads it. Referees and linesmen use the plain colour name under
	/// a numbered folder, so Referee2 in Black gives kits/referee2/referee_Black and Referee gives
	/// kits/referee/referee_Black. Other types give kits/model/kitN/kitN_pattern, so PlayerType4,
	/// Red and Hoop give kits/footballer3/kit6/kit6_hoop.
	/// </summary>
	private void SetStripTexture(Material strip, Player.PlayerTypes playerType, StripColor color, StripType type)
	{
		string texturePath = string.Empty;
		string teamColor = string.Empty;
		string modelType = string.Empty;
		if (playerType == Player.PlayerTypes.Referee || playerType == Player.PlayerTypes.Referee2 || playerType == Player.PlayerTypes.Referee3
			|| playerType == Player.PlayerTypes.Linesman || playerType == Player.PlayerTypes.Linesman2 || playerType == Player.PlayerTypes.Linesman3)
		{
			switch (color)
			{
			case StripColor.Black:
				teamColor = "Black";
				break;
			case StripColor.Blue:
				teamColor = "Blue";
				break;
			case StripColor.Brown:
				teamColor = "Brown";
				break;
			case StripColor.Green:
				teamColor = "Green";
				break;
			case StripColor.Maroon:
				teamColor = "Maroon";
				break;
			case StripColor.Orange:
				teamColor = "Orange";
				break;
			case StripColor.Purple:
				teamColor = "Purple";
				break;
			case StripColor.Red:
				teamColor = "Red";
				break;
			case StripColor.Silver:
				teamColor = "Silver";
				break;
			case StripColor.Yellow:
				teamColor = "Yellow";
				break;
			case StripColor.White:
				teamColor = "White";
				break;
			}
			if (playerType == Player.PlayerTypes.Referee2 || playerType == Player.PlayerTypes.Linesman2)
			{
				modelType = "2";
			}
			else if (playerType == Player.PlayerTypes.Referee3 || playerType == Player.PlayerTypes.Linesman3)
			{
				modelType = "3";
			}
			texturePath = string.Format("kits/referee{0}/referee_{1}",
								modelType, teamColor);
		}
		else
		{
			// Outfield kits cover nine colours; Maroon, Brown and Silver have no case here, so the
			// colour segment stays empty.
			switch (color)
			{
			case StripColor.Black:
				teamColor = "kit2";
				break;
			case StripColor.Blue:
				teamColor = "kit5";
				break;
			case StripColor.LightBlue:
				teamColor = "kit8";
				break;
			case StripColor.Orange:
				teamColor = "kit1";
				break;
			case StripColor.Purple:
				teamColor = "kit7";
				break;
			case StripColor.Red:
				teamColor = "kit6";
				break;
			case StripColor.White:
				teamColor = "kit3";
				break;
			case StripColor.Yellow:
				teamColor = "kit4";
				break;
			case StripColor.Green:
				teamColor = "kit9";
				break;
			}
	
			string stripType = string.Empty;
			switch (type)
			{
			case StripType.Plain:
				stripType = "plain";
				break;
			case StripType.Hoop: 
				stripType = "hoop";
				break;
			case StripType.Stripe: 
				stripType = "stripe";
				break;
			}
			
			// PlayerType1 and PlayerType3 share the footballer1 textures.
			switch (playerType)
			{
				case Player.PlayerTypes.PlayerType1: 
					modelType = "footballer1";
					break;
				case Player.PlayerTypes.PlayerType2: 
					modelType = "footballer2";
					break;
				case Player.PlayerTypes.PlayerType3: 
					modelType = "footballer1";
					break;
				case Player.PlayerTypes.PlayerType4: 
					modelType = "footballer3";
					break;
				case Player.PlayerTypes.PlayerType5: 
					modelType = "footballer4";					
					break;
				case Player.PlayerTypes.Goalkeeper:
					modelType = "goalkeeper";
					break;
				case Player.PlayerTypes.Referee:
					modelType = "referee";
					break;
				case Player.PlayerTypes.Linesman:
					modelType = "referee";
					break;
			}
			texturePath = string.Format("kits/{0}/{1}/{1}_{2}",
								modelType, teamColor, stripType);
		}
		// The loaded asset is cast to Texture and set as the material's main texture, which
		// changes every renderer using this material.
		strip.mainTexture = (Texture)Resources.Load(texturePath);
		
	}
	
	/// <summary>
	/// Picks the tint for a side's shape and selection materials from its team colour; for example,
	/// Orange gives (1, 0.6, 0).
	/// </summary>
	public Color GetSelectionColor(bool home)
	{
		StripColor color = home ? Team1Color : Team2Color;
		switch (color)
		{
		case StripColor.Black:
			return new Color(0.0f, 0.0f, 0.0f);
		case StripColor.Blue:
			return Color.blue;
		case StripColor.LightBlue:
			return Color.cyan;
		case StripColor.Orange:
			return new Color(1.0f, 0.6f, 0.0f);
		case StripColor.Purple:
			return new Color(0.2f, 0.0f, 0.6f);
		case StripColor.Red:
			return Color.red;
		case StripColor.White:
			return Color.white;
		case StripColor.Yellow:
			return Color.yellow;
		case StripColor.Green:
			return Color.green;
		}
		// Maroon, Brown and Silver have no case above and fall through to red.
		return Color.red;
	}
	
	/// <summary>
	/// Referee kits use every value here; outfield kits and selection tints use only the first
	/// nine.
	/// </summary>
	public enum StripColor {Black, Blue, LightBlue, Orange, Purple, Red, White, Yellow, Green, Maroon, Brown, Silver};
    public enum StripType { Plain, Hoop, Stripe};
}
