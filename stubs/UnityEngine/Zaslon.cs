// Stand-in for the Unity engine: the screen, textures, the GUI button, PlayerPrefs and the movie player.
// The renderer is not rebuilt: the screen is a picture that the host loads from a PNG file.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public enum TextureFormat { RGB24 }
	public enum FullScreenMovieControlMode { CancelOnInput }
	public enum FullScreenMovieScalingMode { Fill }

	public static class Screen {
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 480;
		// Row 0 is the bottom of the screen, as Unity reads pixels; blank black until the host loads a picture.
		internal static Color[] piksli = Enumerable.Repeat(Color.black, 640 * 480).ToArray();

		public static void Load(string png) {
			StbImageSharp.ImageResult slika = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(png), StbImageSharp.ColorComponents.RedGreenBlue);
			width = slika.Width;
			height = slika.Height;
			piksli = new Color[width * height];
			for (int i = 0; i < piksli.Length; i++) {
				int vir = ((height - 1 - i / width) * width + i % width) * 3;		//PNG ZAČNE Z VRHNJO VRSTICO
				piksli[i] = new Color(slika.Data[vir] / 255f, slika.Data[vir + 1] / 255f, slika.Data[vir + 2] / 255f, 1);
			}
		}
	}

	public class Texture2D : Object {
		readonly int sirina, visina;
		readonly Color[] piksli;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			sirina = width;
			visina = height;
			piksli = new Color[width * height];
		}

		public void ReadPixels(Rect izsek, int x, int y) {
			for (int i = 0; i < izsek.height; i++)
				for (int j = 0; j < izsek.width; j++)
					piksli[(y + i) * sirina + x + j] = Screen.piksli[((int)izsek.y + i) * Screen.width + (int)izsek.x + j];
		}

		public void Apply() { }											//NI GRAFIČNE KARTICE

		public Color[] GetPixels() => (Color[])piksli.Clone();

		public byte[] EncodeToPNG() {
			byte[] podatki = new byte[sirina * visina * 3];
			for (int i = 0; i < piksli.Length; i++) {
				Color c = piksli[(visina - 1 - i / sirina) * sirina + i % sirina];	//PNG ZAČNE Z VRHNJO VRSTICO
				podatki[i * 3] = (byte)System.Math.Round(c.r * 255);
				podatki[i * 3 + 1] = (byte)System.Math.Round(c.g * 255);
				podatki[i * 3 + 2] = (byte)System.Math.Round(c.b * 255);
			}
			MemoryStream tok = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(podatki, sirina, visina, StbImageWriteSharp.ColorComponents.RedGreenBlue, tok);
			return tok.ToArray();
		}
	}

	public static class GUI {
		internal static readonly HashSet<string> pritisnjeni = new HashSet<string>();

		// The host presses a button; it answers true in the next OnGUI call.
		public static void Press(string text) { pritisnjeni.Add(text); }
		public static bool Button(Rect polozaj, string text) => pritisnjeni.Contains(text);
	}

	// Kept in a file in persistentDataPath, so that they last from one run to the next.
	public static class PlayerPrefs {
		static string Datoteka => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, int> Beri() => File.Exists(Datoteka)
			? File.ReadAllLines(Datoteka).Select(v => v.Split('=')).ToDictionary(d => d[0], d => int.Parse(d[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Beri().TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) {
			Dictionary<string, int> vse = Beri();
			vse[key] = value;
			File.WriteAllLines(Datoteka, vse.Select(p => p.Key + "=" + p.Value));
		}
		public static void DeleteAll() { File.Delete(Datoteka); }
	}

	// The device's movie player is not rebuilt: it says what it would play and returns.
	public static class Handheld {
		public static void PlayFullScreenMovie(string file, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) {
			System.Console.WriteLine("Playing " + file + " full screen");
		}
	}
}
