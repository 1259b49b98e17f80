using System.Collections.Generic;

/// <summary>
/// A cell of the map's grid: x is the column, y the row, so the map is read as mapa[y][x].
/// </summary>
public class Point {
	public int x, y;

	public Point(int x, int y){
		this.x = x;
		this.y = y;
	}
}

public class Node {
	public Point pozicija;											//CELICA NA MREŽI
	public int g;													//CENA OD ZAČETKA
	public int f;													//CENA OD ZAČETKA IN OCENA DO CILJA
	public Node prejsnji;											//VOZLIŠČE, IZ KATEREGA SMO PRIŠLI

	public Node(Point pozicija, int g, int f, Node prejsnji){
		this.pozicija = pozicija;
		this.g = g;
		this.f = f;
		this.prejsnji = prejsnji;
	}
}

/// <summary>
/// A* over the grid with steps up, down, left and right of cost 1 and the Manhattan distance as
/// heuristic.
/// </summary>
public class ASTAR {

	private static readonly int[,] SMERI = { {1, 0}, {-1, 0}, {0, 1}, {0, -1} };	//KORAKI GOR, DOL, LEVO, DESNO

	/*
	 * VRNE NAJKRAJŠO POT OD ZAČETKA DO CILJA, OBA VKLJUČENA; PRAZNO, ČE CILJ NI DOSEGLJIV
	 */
	public List<Node> DobiPot(Point cilj, Point zacetek, int[][] mapa)
	{
		List<Node> odprti = new List<Node>();
		bool[,] zaprti = new bool[mapa.Length, mapa[0].Length];
		odprti.Add(new Node(zacetek, 0, Razdalja(zacetek, cilj), null));

		while(odprti.Count > 0)
		{
			Node trenutni = odprti[0];
			foreach(Node n in odprti)												//VOZLIŠČE Z NAJMANJŠO OCENO
			{
				if(n.f < trenutni.f)
					trenutni = n;
			}
			odprti.Remove(trenutni);

			Point p = trenutni.pozicija;
			if(zaprti[p.y, p.x])													//ŽE OBDELANO PO KRAJŠI POTI
				continue;
			zaprti[p.y, p.x] = true;

			if(p.x == cilj.x && p.y == cilj.y)										//CILJ DOSEŽEN, SESTAVI POT NAZAJ
			{
				List<Node> pot = new List<Node>();
				for(Node n = trenutni; n != null; n = n.prejsnji)
					pot.Insert(0, n);
				return pot;
			}

			for(int i = 0; i < 4; i++)
			{
				Point sosed = new Point(p.x + SMERI[i, 0], p.y + SMERI[i, 1]);
				if(sosed.y >= 0 && sosed.y < mapa.Length && sosed.x >= 0 && sosed.x < mapa[sosed.y].Length
					&& mapa[sosed.y][sosed.x] == 0 && !zaprti[sosed.y, sosed.x])	//PROSTA, ŠE NEOBDELANA CELICA
				{
					odprti.Add(new Node(sosed, trenutni.g + 1, trenutni.g + 1 + Razdalja(sosed, cilj), trenutni));
				}
			}
		}
		return new List<Node>();
	}

	private static int Razdalja(Point a, Point b)							//MANHATTANSKA RAZDALJA
	{
		return System.Math.Abs(a.x - b.x) + System.Math.Abs(a.y - b.y);
	}
}
