// Stand-in for Unity (UnityEngine): immediate-mode GUI that keeps what the current frame drew, and the types it draws with.
using System.Collections.Generic;

namespace UnityEngine {
	public class GUI {
		/// <summary>
		/// One label, button or texture drawn this frame.
		/// </summary>
		public class Drawing {
			public Rect position;
			public string text;
			public Texture2D texture;
			public Rect texCoords;
			public Color color;
		}

		public static List<Drawing> drawn = new List<Drawing>();
		public static Color color = Color.white;

		public static void Label(Rect position, string text) {
			draw(position, text, null, new Rect());
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Label(position, text);
		}

		/// <summary>
		/// Answers true when the frame's click falls inside the button.
		/// </summary>
		public static bool Button(Rect position, string text) {
			draw(position, text, null, new Rect());
			return Event.current.type == EventType.MouseDown && position.Contains(Event.current.mousePosition);
		}

		public static void DrawTexture(Rect position, Texture2D image) {
			draw(position, null, image, new Rect(0, 0, 1, 1));
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture2D image, Rect texCoords) {
			draw(position, null, image, texCoords);
		}

		static void draw(Rect position, string text, Texture2D texture, Rect texCoords) {
			Drawing d = new Drawing();
			d.position = position;
			d.text = text;
			d.texture = texture;
			d.texCoords = texCoords;
			d.color = color;
			drawn.Add(d);
		}
	}

	public class GUIStyle {
		public int fontSize;
	}

	public enum EventType { MouseDown, Repaint };

	public class Event {
		public static Event current = new Event();
		public EventType type;
		public Vector2 mousePosition;
	}

	public class Screen {
		public static int width = 800;
		public static int height = 600;
	}

	public class Texture2D : Object {
		public int width;
		public int height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1, 1, 1, 1); }
		}
	}
}
