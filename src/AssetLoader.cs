using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Loads the sprite atlases named in atlases from Resources/, one a frame while the versus screen
/// runs. An atlas is a texture NAME.png and a description NAME.txt with a line for each frame:
/// name x y width height originalWidth originalHeight leftCutOff topCutOff (as AtlasInfo).
/// </summary>
public class AssetLoader : MonoBehaviour {

	public string[] atlases;

	private static int loaded;
	private static int total = -1;
	private static Dictionary<string, Texture2D> sprites = new Dictionary<string, Texture2D>();
	private static Dictionary<string, AtlasInfo> atlasInfos = new Dictionary<string, AtlasInfo>();

	void Start () {
		loaded = 0;
		total = atlases.Length;
	}

	void Update () {
		if(loaded == total)
			return;
		Texture2D sprite = (Texture2D)Resources.Load(atlases[loaded], typeof(Texture2D));
		TextAsset description = (TextAsset)Resources.Load(atlases[loaded], typeof(TextAsset));
		foreach(string line in description.text.Split('\n')) {
			string[] f = line.Trim().Split(' ');
			if(f.Length < 9)
				continue;
			AtlasInfo info = new AtlasInfo();
			info.x = number(f[1]);
			info.y = number(f[2]);
			info.width = number(f[3]);
			info.height = number(f[4]);
			info.originalWidth = number(f[5]);
			info.originalHeight = number(f[6]);
			info.leftCutOff = number(f[7]);
			info.topCutOff = number(f[8]);
			atlasInfos[f[0]] = info;
			sprites[f[0]] = sprite;
		}
		loaded++;
	}

	public static bool isFinished() {
		return loaded == total;
	}

	public static Texture2D getSprite(string frameName) {
		return sprites[frameName];
	}

	public static AtlasInfo getAtlasInfo(string frameName) {
		return atlasInfos[frameName];
	}

	private static float number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
