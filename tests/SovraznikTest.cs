using System;
using UnityEngine;
using Xunit;

public class SovraznikTest {

	/// <summary>
	/// World x and z map to grid row and column in 10-unit cells; for example (142, 7, 142) gives
	/// row 0, column 4.
	/// </summary>
	static (int, int) Celica(Vector3 p) => (Mathf.RoundToInt((142 - p.x) / 10), Mathf.RoundToInt((182 - p.z) / 10));

	[Fact]
	public void NaLevelu3PridePoVozliscihDoIgralca() {
		using Scena scena = new Scena(3);
		Transform sovraznik = GameObject.Find("TankSOV").transform, checkPoint = GameObject.Find("CheckPoint").transform;
		int[][] mapa = Scena.Komponenta<GradnikLevela>("Globalne").MATRIKA_MAPE3;
		Vector3 start = sovraznik.position;
		scena.Okvirji(33, 0.1f);											//3 S ČAKANJA, NATO PRVO VOZLIŠČE
		Vector3 vozlisce = checkPoint.position;
		// Consecutive nodes are one cell, 10 units, apart.
		Assert.Equal(10, (vozlisce - start).magnitude, 0.01);
		int vozlisca = 1;
		// The 600-frame cap stops a stuck run, so the assert below fails instead of the test
		// hanging.
		for (int i = 0; i < 600 && Celica(sovraznik.position) != (8, 15); i++) {
			// Frame 9 lasts a whole second, so the free-cell check also covers one long step.
			scena.Okvirji(1, i == 9 ? 1 : 0.1f);								//EN DOLG OKVIR, KOT OB PRITISKU NA DCT
			(int vrstica, int stolpec) = Celica(sovraznik.position);
			Assert.Equal(0, mapa[vrstica][stolpec]);						//SAMO PO PROSTIH CELICAH
			if (checkPoint.position != vozlisce) {							//CHECKPOINT NA NASLEDNJEM VOZLIŠČU
				Assert.Equal(10, (checkPoint.position - vozlisce).magnitude, 0.01);
				vozlisce = checkPoint.position;
				vozlisca++;
			}
		}
		Assert.Equal((8, 15), Celica(sovraznik.position));
		Assert.Equal(23, vozlisca);											//NAJKRAJŠA POT
	}

	[Fact]
	public void NaLevelu2GreZaVidenimIgralcemInZnovaPlanira() {
		using Scena scena = new Scena(2);
		Globalne globalne = Scena.Komponenta<Globalne>("Globalne");
		Transform sovraznik = GameObject.Find("TankSOV").transform, igralec = GameObject.Find("TankIgralec").transform;
		Transform checkPoint = GameObject.Find("CheckPoint").transform;
		globalne.nikoliVidel = false;

		globalne.obracajDaStreljas = true;									//PRED PLANIRANJEM SE OBRNE PROTI IGRALCU
		scena.Okvirji(10, 0.1f);
		Assert.True(globalne.pripravljenDaStreljam);
		Assert.True(Vector3.Angle(igralec.position - sovraznik.position, sovraznik.forward) < 2.5f);
		globalne.obracajDaStreljas = false;

		igralec.position = new Vector3(142, 7, 142);						//VRSTICA 0, STOLPEC 4
		// With the 10 earlier frames this makes 3.2 s, just past the 3 s before planning.
		scena.Okvirji(22, 0.1f);											//PLANIRA PO 3 S
		Assert.Equal(new Vector3(142, 7, 172), checkPoint.position);		//PRVI KORAK PROTI IGRALCU

		igralec.position = new Vector3(122, 7, 182);						//VRSTICA 2, STOLPEC 0
		globalne.ZnovaZacniASTAR = true;
		scena.Okvirji(1, 0.1f);
		// Cell (1, 0) borders the player's cell (2, 0).
		Assert.Equal(new Vector3(132, 7, 182), checkPoint.position);		//NOVA POT SE ZAČNE PROTI IGRALCU
		Assert.False(globalne.vozimG);

		scena.Okvirji(100, 0.1f);											//PRIDE DO IGRALCA IN TAM OSTANE
		Assert.Equal((2, 0), Celica(sovraznik.position));

		igralec.position = new Vector3(122, 7, 152);						//IGRALEC SE ODPELJE, SOVRAŽNIK GRE ZA NJIM
		scena.Okvirji(100, 0.1f);
		Assert.Equal((2, 3), Celica(sovraznik.position));
	}
}
