using UnityEngine;

/// <summary>
/// The animation a State plays: its frames, its speed and how one frame is drawn.
/// </summary>
public abstract class AnimationI : MonoBehaviour
{
	public abstract float getFps();

	public abstract int antallFrames();

	public abstract bool isLooped();

	public abstract AnimationFrame getFrame(int frame);

	public abstract void drawFrame(int frame, float posX, float spriteSize, bool flipHorizontally, bool shadow);
}
