using UnityEngine;

/// <summary>
/// Shared state of the game, on the object "Globalne"; the scripts find it there and read or set
/// its flags.
/// </summary>
public class Globalne : MonoBehaviour {

	public bool zacetekIgre;													//IGRA SE JE ZAČELA
	public bool konecIgre;														//IGRE JE KONEC

	public int steviloRaket = 5;												//ŠTEVILO RAKET, 5 JE POLNO
	public int energija = 100;													//ENERGIJA IGRALCA, 100 JE POLNA
	public bool energijaZmanjsana;												//ENERGIJA SE JE ZMANJŠALA

	public bool dovoliStreljanjeZGamepadom = true;								//STRELJANJE S KRMILNIKOM JE DOVOLJENO
	public bool strelZGamepadom;												//KRMILNIK JE SPROŽIL STREL
	public bool pavziraj;														//ZAHTEVA ZA PAVZO
	public bool pavzirano;														//IGRA JE PAVZIRANA

	public bool ZnovaZacniASTAR;												//ZAHTEVA ZA NOVO PLANIRANJE POTI
	public bool vozimG;															//SOVRAŽNIK VOZI
	public bool obracamG;														//SOVRAŽNIK SE OBRAČA
	public bool obracajDaStreljas;												//SOVRAŽNIK SE OBRAČA PROTI IGRALCU
	public bool pripravljenDaStreljam;											//SOVRAŽNIK JE OBRNJEN PROTI IGRALCU
	public bool nikoliVidel = true;												//SOVRAŽNIK IGRALCA ŠE NI VIDEL
}
