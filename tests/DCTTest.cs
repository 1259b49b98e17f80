using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DCTTest {

	static string Biti(int stevilo, int dolzina) => Convert.ToString(stevilo, 2).PadLeft(dolzina, '0');

	// A flat block has only its DC coefficient, 8 * (value - 128): sign, 11 bits, then the
	// closing run of 63 zeros as '0', '0' below level 11, and 63 in 6 bits. The colour's values
	// are ones whose DC the double sums give whole, as the (int) cast truncates.
	static string Blok(int dc) => (dc < 0 ? "1" : "0") + Biti(Math.Abs(dc), 11) + "00" + Biti(63, 6);

	[Fact]
	public void DCTZapiseZaslonInSliko() {
		using Scena scena = new Scena(1);
		byte[] piksli = Enumerable.Repeat(new byte[] { 200, 2, 128 }, 16 * 8).SelectMany(p => p).ToArray();
		using (FileStream png = File.Create("zaslon.png"))
			new StbImageWriteSharp.ImageWriter().WritePng(piksli, 16, 8, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
		Screen.Load("zaslon.png");

		GUI.Press("DCT");
		scena.Okvirji(2);														//BRANJE OB KONCU OKVIRJA, KODIRANJE V NASLEDNJEM

		string biti = Biti(8, 16) + Biti(16, 16) + Biti(5, 4)					//VIŠINA, ŠIRINA, STOPNJA STISKANJA
			+ string.Concat(Enumerable.Repeat(Blok(8 * 72) + Blok(8 * -126) + Blok(0), 2));	//DVA BLOKA PO R, G, B
		biti = biti.PadRight((biti.Length + 7) / 8 * 8, '0');
		byte[] pricakovano = Enumerable.Range(0, biti.Length / 8).Select(i => Convert.ToByte(biti.Substring(i * 8, 8), 2)).ToArray();
		Assert.Equal(pricakovano, File.ReadAllBytes("screen1.bin"));
		Assert.Equal(piksli, StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes("slika1.png"), StbImageSharp.ColorComponents.RedGreenBlue).Data);

		GUI.Press("DCT");
		scena.Okvirji(2);
		Assert.True(File.Exists("screen2.bin") && File.Exists("slika2.png"));

		Scena.Komponenta<klicdct>("Kamera").brisiBazo = true;
		scena.Okvirji(1);
		Assert.Equal(0, PlayerPrefs.GetInt("SLIKA"));
	}
}
