using System;
using System.Collections.Generic;
using Xunit;

public class ASTARTest {

	[Fact]
	public void NajkrajsaPotOkoliZidu() {
		int[][] mapa = new GradnikLevela().MATRIKA_MAPE1;						//ZID V STOLPCU 7, PREHOD V VRSTICI 8
		List<Node> pot = new ASTAR().DobiPot(new Point(8, 0), new Point(6, 0), mapa);

		Assert.Equal(19, pot.Count);											//8 DOL, 2 ČEZ, 8 GOR
		Assert.Equal((6, 0), (pot[0].pozicija.x, pot[0].pozicija.y));
		Assert.Equal((8, 0), (pot[18].pozicija.x, pot[18].pozicija.y));
		for (int i = 1; i < pot.Count; i++) {
			Point p = pot[i].pozicija, prej = pot[i - 1].pozicija;
			Assert.Equal(1, Math.Abs(p.x - prej.x) + Math.Abs(p.y - prej.y));
			Assert.Equal(0, mapa[p.y][p.x]);
		}

		mapa[8][7] = 1;															//ZAPRT PREHOD
		Assert.Empty(new ASTAR().DobiPot(new Point(8, 0), new Point(6, 0), mapa));
	}
}
