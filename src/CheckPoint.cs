using UnityEngine;

/// <summary>
/// Trigger on the target point of the enemy's path; VodnikUI moves it to each next node, and a
/// touch by the enemy tank advances the path.
/// </summary>
public class CheckPoint : MonoBehaviour {
	
	private VodnikUI vodnik;										//GLOBALNA SPREMENLJIVKA ZA VODNIKUI KLASO
	public GameObject sovraznik;									//GLOBALNA SPREMENLJIVKA ZA OBJEKT TANKSOV, KATERI PREDSTAVNJA SOVRAZNISKI TANK
	
	void Start () {
		vodnik = (VodnikUI) GameObject.Find ("TankSOV").GetComponent ("VodnikUI");					//pridobimo vodnikUI glede na objekt tankSOV
	
	}
	
	void Update () {
	
	}
	
	private void OnTriggerEnter(Collider other)												//ob stiku sprozimo dogodek, ki ga je potrebno obdelati
	{
		try{
			// Matches by object name, so any other collider with the same name would also count as
			// reaching the point.
			if(other.gameObject.name==sovraznik.name)											//preverjamo, ali smo se srecali z objektom, ki predstavlja sovrazni tank
			{
				vodnik.CPDosezen();																//V VODNIKUI POVEMO, DA JE SOVRAZNIK DOSEGEL CILJNO TOCKO
			}
		}
		catch(System.Exception ex)
		{
		}
	}
}
