/// <summary>
/// Where a frame sits in its atlas texture: x, y, width and height as fractions of the atlas (y
/// counted from the top), the untrimmed sprite's size in pixels and the fractions trimmed off its
/// left and top.
/// </summary>
public class AtlasInfo {
	public float x;
	public float y;
	public float width;
	public float height;
	public float originalWidth;
	public float originalHeight;
	public float leftCutOff;
	public float topCutOff;
}
