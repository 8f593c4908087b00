/*
 * Builds a sequence of AnimationFrame objects in Start from numbered frame names, optionally turns
 * it into a there-and-back ping-pong sequence, and optionally reverses it. The getters return
 * frames by index, wrapping with modulo. drawFrame draws one frame from its texture atlas with
 * IMGUI. Start must run before any getter or drawFrame, since af stays null until then.
 */
using UnityEngine;

public class BasicAnimation : AnimationI
{

	public float fps = 10;
	public bool repeat = false;
	public bool pingPong = false;
	public bool reverse = false;
	public bool skipZeroFrame = false;
	public int frames;
	public float horizontalMovement;
	public string HitMaskPath;
	public string AnimationName;
	public Vector2 offset;
	private AnimationFrame[] af;

	public void Start()
	{
		af = new AnimationFrame[frames];
		int numberOffset = 0;
		if(skipZeroFrame) 
			numberOffset = 1;
		for(int i = 0; i < af.Length; i++) 
		{
			string searchName = AnimationName;
			// Zero padding is added only when the highest frame number reaches two digits. For
			// example, frames=12 gives "Name03" and "Name11". With frames=10 and skipZeroFrame,
			// numbers run 1..10, so i=0 gives "Name01" and i=9 gives "Name10". With frames=10 and
			// no skip, the test 10>10 fails, giving unpadded "Name0".."Name9".
			if(i < 10 && af.Length + numberOffset > 10 && i + numberOffset < 10)
				searchName += "0" + (i + numberOffset);
			else
				searchName += (i + numberOffset);
			af[i] = new AnimationFrame(HitMaskPath, searchName);
			af[i].setHorizontalMovement(horizontalMovement);
		}
		if(pingPong)
		{
			// Mirrors the frames back without repeating the end frame. For example, frames=4
			// yields 7 entries ordered 0,1,2,3,2,1,0, since frames-i-2 runs 2,1,0. This needs
			// frames of at least 1 for the array length to be valid.
			AnimationFrame[] arr = new AnimationFrame[frames + (frames-1)];
			for(int i = 0; i < frames; i++)
				arr[i] = af[i];
			for(int i = 0; i < frames-1; i++)
				arr[frames+i] = af[frames-i-2];
			af = arr;
		}
		// Reversal runs after ping-pong, so it reverses the whole extended sequence.
		if(reverse)
		{
			AnimationFrame[] arr = new AnimationFrame[af.Length];
			for(int i = 0; i < arr.Length; i++)
				arr[i] = af[af.Length-i-1];
			af = arr;
		}
	}
	
	public override float getFps() {
		return fps;
	}
	
	public override int antallFrames() {
		return af.Length;
	}
	
	public override bool isLooped()
	{
		return repeat;
	}
	
	public override AnimationFrame getFrame(int frame)
	{
		// Non-negative indices wrap: frame 9 in a 7-entry sequence returns entry 2.
		return af[frame % af.Length];
	}

	public override void drawFrame(int frame, float posX, float spriteSize, bool flipHorizontally, bool shadow)
	{
		AtlasInfo atlasInfo = getFrame(frame).getAtlasInfo();

		Rect cutFrame = new Rect();
		cutFrame.x = atlasInfo.x;
		// Flips the atlas y, measured from the top, into texture coordinates measured from the
		// bottom. For example, y=0.1 and height=0.2 give 1-0.3=0.7.
		cutFrame.y = 1 - (atlasInfo.y + atlasInfo.height);
		cutFrame.width = atlasInfo.width;
		cutFrame.height = atlasInfo.height;

		// Scales so the frame's untrimmed original height maps to spriteSize pixels.
		float sizeScale = spriteSize / atlasInfo.originalHeight;
		
		Rect screenRect = new Rect();
		// Places the untrimmed frame's bottom at the screen bottom, then moves down by the part
		// trimmed off the top. offset is a fraction of screen size.
		screenRect.y = 1 + Screen.height - sizeScale * atlasInfo.originalHeight;
		screenRect.y += sizeScale * atlasInfo.originalHeight * atlasInfo.topCutOff;
		screenRect.y += offset.y * Screen.height;
		screenRect.height = sizeScale * getFrame(frame).getSprite().height * atlasInfo.height;
		if(!flipHorizontally) {
			// The untrimmed frame is centred on posX, a fraction of screen width, and then shifted
			// right by the trimmed left edge.
			screenRect.x = Screen.width * posX - sizeScale * atlasInfo.originalWidth / 2;
			screenRect.x += sizeScale * atlasInfo.originalWidth * atlasInfo.leftCutOff;
			screenRect.x += offset.x * Screen.width;
			screenRect.width = sizeScale * getFrame(frame).getSprite().width * atlasInfo.width;
		}
		else {
			// When flipped, the rectangle starts right of centre and the negative width below
			// draws it mirrored leftwards.
			screenRect.x = Screen.width * posX + sizeScale * atlasInfo.originalWidth / 2;
			screenRect.x -= sizeScale * atlasInfo.originalWidth * atlasInfo.leftCutOff;
			screenRect.x += offset.x * Screen.width;
			screenRect.width = sizeScale * getFrame(frame).getSprite().width * atlasInfo.width;
			screenRect.width *= -1;
		}
		screenRect.width *= 2;
		screenRect.height *= 2;
		
		Color oldColor = GUI.color;
		if(shadow) {
			// The shadow keeps the sprite's x and width and covers the lower part, from height/1.8
			// down. It is drawn in 40% black before the sprite, so the sprite lands on top.
			Rect shadowPos = new Rect(screenRect.x, 1 + screenRect.y + screenRect.height / 1.8f,
			                          screenRect.width, screenRect.height - screenRect.height / 1.8f);
			GUI.color = new Color(0, 0, 0, 0.4f);
			GUI.DrawTextureWithTexCoords(shadowPos, getFrame(frame).getSprite(), cutFrame);
		}
		// Restores the caller's tint so the main sprite is not drawn in shadow colour.
		GUI.color = oldColor;
		
		GUI.DrawTextureWithTexCoords(screenRect, getFrame(frame).getSprite(), cutFrame);
	}
}
