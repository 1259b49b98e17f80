using System;
using System.IO;
using UnityEngine;
using Xunit;

public class IgraTest {

	[Fact]
	public void UvodNaloziLevel1() {
		TextWriter konzola = Console.Out;
		StringWriter izpis = new StringWriter();
		Console.SetOut(izpis);
		Primer.RegistrirajScene(1);
		Application.Load(0);
		Application.Frame(0.02f);
		Console.SetOut(konzola);

		Assert.Contains("intro.mp4", izpis.ToString());
		Assert.Null(GameObject.Find("Video"));
		Assert.NotNull(GameObject.Find("TankSOV"));
		Assert.NotNull(GameObject.Find("TankIgralec"));
		Assert.NotNull(GameObject.Find("Globalne"));
	}

	[Fact]
	public void KrmilnikIgralca() {
		using Scena scena = new Scena(1);
		Transform tank = GameObject.Find("TankIgralec").transform;
		Globalne globalne = Scena.Komponenta<Globalne>("Globalne");
		scena.Okvirji(1);
		Assert.Equal("pj", Scena.Odgovor(scena.krmilnik7));					//POLNE RAKETE IN ENERGIJA

		Scena.Poslji(scena.krmilnik7, "w");
		scena.Okvirji(50);														//1 S PO 10 ENOT V SMERI -X
		Scena.Poslji(scena.krmilnik7, "1");
		scena.Okvirji(10);
		Assert.Equal(52, tank.position.x, 0.3);
		Assert.Equal(32, tank.position.z, 0.01);

		Scena.Poslji(scena.krmilnik7, "a");
		scena.Okvirji(50);														//1 S PO 30 STOPINJ V LEVO
		Scena.Poslji(scena.krmilnik7, "1");
		scena.Okvirji(10);
		Assert.Equal(30, Vector3.Angle(tank.forward, new Vector3(0, 0, 1)), 1.0);
		Assert.True(tank.forward.x < 0);

		Scena.Poslji(scena.krmilnik7, "g");
		scena.Okvirji(2);
		Assert.True(globalne.strelZGamepadom);
		Assert.Equal("zp", Scena.Odgovor(scena.krmilnik7));					//POTRDITEV STRELA, NATO SPET POLNE RAKETE

		Scena.Poslji(scena.krmilnik7, "p");
		scena.Okvirji(1);
		Assert.True(globalne.pavziraj && globalne.pavzirano);

		globalne.energijaZmanjsana = true;
		scena.Okvirji(1);
		Assert.False(globalne.energijaZmanjsana);
		Assert.Equal("hj", Scena.Odgovor(scena.krmilnik7));
	}

	[Fact]
	public void KrmilnikSonceInHitrost() {
		using Scena scena = new Scena(1);
		Transform tank = GameObject.Find("TankIgralec").transform;
		SerialPovezava sPov = Scena.Komponenta<SerialPovezava>("TankIgralec");
		scena.Okvirji(1);

		Scena.Poslji(scena.krmilnik8, "k");
		scena.Okvirji(1);
		Assert.Equal(0.7f, Scena.Komponenta<Light>("Sonce").intensity);

		Scena.Poslji(scena.krmilnik8, "e");
		scena.Okvirji(1);
		Assert.Equal((20f, 60f), (sPov.hitrost, sPov.hitrostRotacije));

		Scena.Poslji(scena.krmilnik7, "w");
		scena.Okvirji(50);														//1 S PO 20 ENOT
		Scena.Poslji(scena.krmilnik7, "1");
		scena.Okvirji(1);
		Assert.Equal(42, tank.position.x, 0.5);

		Application.Load(1);													//SCENA SE NALOŽI ZNOVA, PORTA STA ŠE ODPRTA
		scena.Okvirji(1);
		Scena.Poslji(scena.krmilnik8, "l");
		Scena.Poslji(scena.krmilnik7, "w");
		scena.Okvirji(50);
		Assert.Equal(0.2f, Scena.Komponenta<Light>("Sonce").intensity);
		Assert.Equal(52, GameObject.Find("TankIgralec").transform.position.x, 0.5);
	}
}
