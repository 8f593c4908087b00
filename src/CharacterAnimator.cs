using UnityEngine;

/// <summary>
/// A fighter's animator: plays the current state's animation at its fps, moves the fighter by each
/// frame's horizontal movement and draws it. posX is the fighter's place as a fraction of the
/// screen width; flip turns it to face left.
/// </summary>
public class CharacterAnimator {

	public float posX;
	public bool flip;
	public float spriteSize = 0.4f;

	private float time;

	public void restart() {
		time = 0;
	}

	/// <summary>
	/// The frame to show; a non-looped animation holds its last one.
	/// </summary>
	public int frame(AnimationI anim) {
		int f = (int)(time * anim.getFps());
		if(!anim.isLooped() && f >= anim.antallFrames())
			f = anim.antallFrames() - 1;
		return f;
	}

	/// <summary>
	/// Plays one game frame; answers true once the animation has played out.
	/// </summary>
	public bool animate(AnimationI anim) {
		posX += (flip ? -1 : 1) * anim.getFrame(frame(anim)).getHorizontalMovement() * Time.deltaTime;
		time += Time.deltaTime;
		return time * anim.getFps() >= anim.antallFrames();
	}

	public void draw(AnimationI anim) {
		anim.drawFrame(frame(anim), posX, Screen.height * spriteSize, flip, true);
	}
}
