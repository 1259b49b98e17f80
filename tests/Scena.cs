using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using UnityEngine;

// The stand-in keeps the scene in static members, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program's scene 1 on a level, in a directory of its own, with both controllers linked as
/// socat pty pairs: COM7 and krmilnik7, COM8 and krmilnik8.
/// </summary>
sealed class Scena : IDisposable {
	readonly string prejsnjaMapa = Directory.GetCurrentDirectory(), mapa = Directory.CreateTempSubdirectory().FullName;
	readonly List<Process> socati = new List<Process>();
	public readonly SerialPort krmilnik7, krmilnik8;

	public Scena(int level) {
		Directory.SetCurrentDirectory(mapa);
		krmilnik7 = Krmilnik("7");
		krmilnik8 = Krmilnik("8");
		Primer.RegistrirajScene(level);
		Application.Load(1);
	}

	SerialPort Krmilnik(string n) {
		socati.Add(Process.Start("socat", $"pty,raw,echo=0,link=COM{n} pty,raw,echo=0,link=krmilnik{n}"));
		for (int i = 0; i < 250 && !(File.Exists("COM" + n) && File.Exists("krmilnik" + n)); i++)
			Thread.Sleep(20);
		SerialPort krmilnik = new SerialPort("krmilnik" + n, 9600);
		krmilnik.Open();
		return krmilnik;
	}

	public static T Komponenta<T>(string objekt) where T : Component => (T)GameObject.Find(objekt).GetComponent(typeof(T).Name);

	public void Okvirji(int n, float dt = 0.02f) {
		for (int i = 0; i < n; i++)
			Application.Frame(dt);
	}

	// Bytes written into the controller's end reach the game's end within a few milliseconds.
	public static void Poslji(SerialPort krmilnik, string bajti) {
		krmilnik.Write(bajti);
		Thread.Sleep(50);
	}

	public static string Odgovor(SerialPort krmilnik) {
		Thread.Sleep(50);
		return krmilnik.ReadExisting();
	}

	public void Dispose() {
		// The game keeps its ports in static fields, which outlast the scene as in Unity.
		foreach (Type t in new[] { typeof(SerialPovezava), typeof(SerialSonceHitrost) })
			((SerialPort)t.GetField("sp", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Close();
		krmilnik7.Close();
		krmilnik8.Close();
		foreach (Process socat in socati) {
			socat.Kill();
			socat.WaitForExit();
		}
		Directory.SetCurrentDirectory(prejsnjaMapa);
		Directory.Delete(mapa, true);
	}
}
