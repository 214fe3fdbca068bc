using UnityEngine;

// The sprites that scripts swap at run time, set in the scene.
public class SpriteManager : GenericSingleton<SpriteManager>
{
	// pickups
	public Sprite Star;
	public Sprite Plus;
	public Sprite Explode;
	public Sprite Magnet;
	public Sprite Thunderbolt;
	public Sprite MegaJump;
	public Sprite BlackHole;
	public Sprite ShortBlast;

	// obstacles
	public Sprite WhiteCircle;
	public Sprite circleObstacle;
	public Sprite RoundSquare;
	public Sprite RoundSquareAllBlack;
	public Sprite RoundedTriangle;
	public Sprite RoundedTriangle_allBlack;
	public Sprite Tube;
	public Sprite tubeAllBlack;

	// UI
	public Sprite filledStar;
	public Sprite heartIcon;
	public Sprite SoundIconOn;
	public Sprite SoundIconOff;
	public Sprite MusicIconOn;
	public Sprite MusicIconOff;
	public Sprite leaderboardIcon_android;
	public Sprite leaderboardIcon_ios;
	public Sprite achievementIcon_android;
	public Sprite achievementIcon_ios;
}
