using System.Globalization;
using UnityEngine;

/// <summary>
/// One frame of an animation: its sprite and atlas place, looked up by name among what AssetLoader
/// has loaded, how fast it moves the fighter and where it hits.
/// </summary>
public class AnimationFrame {

	private string name;
	private float horizontalMovement;
	// How far in front of the fighter the frame hits, as a fraction of the screen width; a frame
	// without a hit mask hits nothing.
	private float hitReach = -1;

	/// <summary>
	/// The hit mask at hitMaskPath has a line "frameName reach" for each frame that hits.
	/// </summary>
	public AnimationFrame(string hitMaskPath, string name) {
		this.name = name;
		TextAsset hitMask = Resources.Load(hitMaskPath) as TextAsset;
		if(hitMask == null)
			return;
		foreach(string line in hitMask.text.Split('\n')) {
			string[] field = line.Trim().Split(' ');
			if(field[0] == name)
				hitReach = float.Parse(field[1], CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Screen widths a second, in the direction the fighter faces.
	/// </summary>
	public void setHorizontalMovement(float horizontalMovement) {
		this.horizontalMovement = horizontalMovement;
	}

	public float getHorizontalMovement() {
		return horizontalMovement;
	}

	/// <summary>
	/// Whether the frame hits something this far in front of the fighter.
	/// </summary>
	public bool hits(float distance) {
		return distance >= 0 && distance <= hitReach;
	}

	public AtlasInfo getAtlasInfo() {
		return AssetLoader.getAtlasInfo(name);
	}

	public Texture2D getSprite() {
		return AssetLoader.getSprite(name);
	}
}
