using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's part: builds the scenes as the Unity editor saved them and runs the frame loop in
/// real time. Arguments: [level] [screen.png]; each line of standard input presses the GUI button
/// with that text.
/// </summary>
public static class Primer {

	public static void Main(string[] args)
	{
		if(args.Length > 1)
			Screen.Load(args[1]);															//SLIKA NA ZASLONU
		RegistrirajScene(args.Length > 0 ? int.Parse(args[0]) : 1);
		Application.Load(0);																//UVODNI VIDEO

		ConcurrentQueue<string> gumbi = new ConcurrentQueue<string>();
		bool konecVhoda = false;
		new Thread(() => {
			for(string vrstica; (vrstica = Console.ReadLine()) != null; )
				gumbi.Enqueue(vrstica.Trim());
			konecVhoda = true;
		}) { IsBackground = true }.Start();

		Stopwatch ura = Stopwatch.StartNew();
		double prejsnji = 0, izpisan = 0;
		while(!konecVhoda)																	//DO KONCA VHODA ALI CTRL+C
		{
			Thread.Sleep(20);																//PRIBLIŽNO 50 OKVIRJEV NA SEKUNDO
			while(gumbi.TryDequeue(out string gumb))
				GUI.Press(gumb);
			double zdaj = ura.Elapsed.TotalSeconds;
			Application.Frame((float)(zdaj - prejsnji));
			prejsnji = zdaj;
			if(zdaj - izpisan >= 1)															//ENKRAT NA SEKUNDO IZPIŠI SCENO
			{
				izpisan = zdaj;
				Izpisi();
			}
		}
	}

	/*
	 * REGISTRIRA SCENI: 0 JE UVODNI VIDEO, 1 JE IGRA NA DANEM LEVELU
	 */
	public static void RegistrirajScene(int level)
	{
		Application.scenes[0] = () => new GameObject("Video").AddComponent<Video>();
		Application.scenes[1] = () => Igra(level);
	}

	private static void Igra(int level)
	{
		GameObject globalne = new GameObject("Globalne");
		globalne.AddComponent<Globalne>().zacetekIgre = true;								//V UREJEVALNIKU OBKLJUKANO
		globalne.AddComponent<GradnikLevela>().level = level;

		GameObject igralec = Tank("TankIgralec", 62, 32);									//VRSTICA 8, STOLPEC 15
		igralec.AddComponent<SerialPovezava>();

		GameObject sovraznik = Tank("TankSOV", 142, 182);									//VRSTICA 0, STOLPEC 0
		GameObject checkPoint = new GameObject("CheckPoint");
		checkPoint.AddComponent<Collider>().radius = 0.5f;
		checkPoint.AddComponent<CheckPoint>().sovraznik = sovraznik;

		VodnikUI vodnik = sovraznik.AddComponent<VodnikUI>();
		vodnik.igralec = igralec;
		vodnik.checkPoint = checkPoint;
		vodnik.tezisceSovraznik = sovraznik.transform;
		vodnik.tezisceIgralec = igralec.transform;

		GameObject sonce = new GameObject("Sonce");
		sonce.AddComponent<SerialSonceHitrost>().sonce = sonce.AddComponent<Light>();

		new GameObject("Kamera").AddComponent<klicdct>().stopnjaStiskanja = 5;
	}

	private static GameObject Tank(string ime, float x, float z)
	{
		GameObject tank = new GameObject(ime);
		tank.transform.position = new Vector3(x, 7, z);
		tank.AddComponent<Collider>().radius = 2;											//DOTIK S CHECKPOINTOM 2.5 PRED SREDIŠČEM, DALJŠI OD KORAKA NAJDALJŠEGA OKVIRJA
		return tank;
	}

	/*
	 * NADOMESTEK IZRISOVALNIKA: IME, POLOŽAJ IN SMER VSAKEGA OBJEKTA TER JAKOST LUČI
	 */
	private static void Izpisi()
	{
		foreach(GameObject o in GameObject.All)
		{
			Vector3 p = o.transform.position, smer = o.transform.forward;
			Light luc = (Light)o.GetComponent("Light");
			Console.WriteLine($"{o.name,-12} x {p.x,7:0.0} y {p.y,5:0.0} z {p.z,7:0.0}  smer {Math.Atan2(smer.x, smer.z) * 180 / Math.PI,6:0}°"
				+ (luc != null ? $"  luc {luc.intensity:0.0}" : ""));
		}
		Console.WriteLine();
	}
}
