using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the enemy tank along A* paths on the level grid: turn toward a node, drive to it, wait
/// for the checkpoint trigger, then go to the next node or plan again.
/// </summary>
public class VodnikUI : MonoBehaviour {

	public int nalozenLevel;										//GLOBALNA SPREMENLJIVKA ZA NALOZENI LEVEL
	
	/// <summary>
	/// Grid origin in world space; one grid cell is 10 units, and grid indices grow toward smaller
	/// world x and z.
	/// </summary>
	private Vector3 izhodisce = new Vector3(142, 7, 182);			//VEKTOR DEFINIRA LEVO ZGORNJE OGLIŠČE MAPE
	
	private ASTAR astar;											//KLASA, KATERA IZVEDE ASTAR ALGORITEM
	private List<Node> trenutnaPot;									//TRENUTNA POT, KI JO VRNE ASTAR
	
	public float hitrost = 10.0f;									//STANDARDNA HITROST TANKA
	public float hitrostRotacije = 5.0f;							//STANDARDNA HITROST OBRAČANJA TANKA
	
	public GameObject igralec;										//GLOBALNA SPREMENLJIVKA ZA OBJEKT TANKIGRALEC
	private Globalne globalne;										//GLOBALNA SPREMENLJIVKA ZA KLASO GLOBALNE
	
	private GradnikLevela gradnik;									//GLOBALNA SPREMENLJIVKA ZA KLASO GRADNIKLEVELA

	private bool nalozen;											//TRUE, KO JE MATRIKA MAPE ŽE NALOŽENA
	
	private int[][] matrikaMape;									//MREŽA MAPE, V KATERI SO SHRANJENE TOČKE, KJER JE DOVOLJENA VOŽNJA

	private int trenutnaTocka;										//INDEKS TRENUTNEGA VOZLIŠČA V POTI

	private Vector3 koordinateTocke;								//VEKTOR, KI DEFINIRA TRENUTNO TOČKO PROTI KATERI SE VOZIMO
	
	public GameObject checkPoint;									//OBJEKT NA CILJNI TOČKI. OB STIKU SOVRAŽNIKU SPOROČI, DA JE DOSEGEL VOZLIŠČE V POTI
	private bool cpDosezen;

	public Transform tezisceSovraznik;								//GLOBALNA SPREMENLJIVKA, KI PREDSTAVLJA TEŽIŠČE SOVRAŽNEGA TANKA
	public Transform tezisceIgralec;								//GLOBALNA SPREMENLJIVKA, KI PREDSTAVLJA TEŽIŠČE IGRALCEVEGA TANKA
	public Transform topZadaj;
	public Transform topSpredaj;


	void Start () {
		globalne = (Globalne)GameObject.Find ("Globalne").GetComponent ("Globalne");				//PRIDOBI KLASO GLOBALNE
		gradnik = (GradnikLevela)GameObject.Find ("Globalne").GetComponent ("GradnikLevela");		//PRIDOBI KLASO GRADNIKLEVELA
		
		astar = new ASTAR();
	}

	void Update () {
		
		if(globalne.konecIgre)																		//AKO JE KONEC IGRE KONČAJ
		{
			return;
		}
		
		// Runs once per level; nalozen keeps the map from being reloaded and the timer from being
		// started again.
		if(globalne.zacetekIgre && !nalozen)														//AKO SE JE IGRA ZAČELA IN LEVEL ŠE NI NALOŽEN
		{
			nalozenLevel = gradnik.level;															//PREBERI NALOŽEN LEVEL
			
			// Levels other than 1 to 3 leave matrikaMape null, and planning would then have no
			// map.
			switch(nalozenLevel)																	//GLEDE NA LEVEL NASTAVI MATRIKO MAPE
			{
			case 1:
				matrikaMape = gradnik.MATRIKA_MAPE1;
				break;
			case 2:
				matrikaMape = gradnik.MATRIKA_MAPE2;
				break;
			case 3:
				matrikaMape = gradnik.MATRIKA_MAPE3;
				break;
			}
			
			nalozen = true;																			//LEVEL JE NALOŽEN

			StartCoroutine(Stoparica(3));															//PO ČAKANJU ZAČNI PLANIRATI POT
		}
		
		if(globalne.ZnovaZacniASTAR)																//AKO JE ZAHTEVANO PLANIRANJE NOVE POTI
		{
			globalne.ZnovaZacniASTAR = false;														//ZAHTEVO POTRDI
			globalne.vozimG = false;																//USTAVI VOŽNJO
			globalne.obracamG = false;																//USTAVI OBRAČANJE
			premikanjeSovraznika();
		}
		
		if(globalne.vozimG)																			//AKO JE ČAS ZA PREMIK, IZVEDE
		{
			Vozi();
		}
	}
	
	private void LateUpdate()
	{
		if(globalne.obracamG)																		//AKO JE ČAS ZA OBRAT, IZVEDE KLIC FUNKCIJE
		{
			Obracaj();
		}
		
		if(globalne.obracajDaStreljas)																//AKO SE OBRAČAMO PROTI IGRALCU, IZVEDE KLIC FUNKCIJE
		{
			ObracajDaStreljas();
		}
	}
	
	/*
	 * FUNKCIJA JE ODGOVORNA ZA IZRAČUN NOVE POTI
	 * 
	 * ZA IZVEDBO DOBI KOORDINATE IGRALČEVEGA TANKA GLEDE NA IZHODIŠČNO TOČKO
	 * ZA IZVEDBO DOBI KOORDINATE SOVRAŽNEGA TANKA GLEDE NA IZHODIŠČNO TOČKO
	 */
	private void premikanjeSovraznika()
	{
		Vector3 lokacijaSovraznik = gameObject.transform.position;
		Vector3 lokacijaIgralec = igralec.transform.position;
		
		// World to grid: (origin - position) / 10, rounded. Example: player at x = 92 gives (142 -
		// 92) / 10 = 5.
		int igralecX = Mathf.RoundToInt((izhodisce.x-lokacijaIgralec.x)/10);	//IZRAČUNAJ RAZDALJO IZHODIŠČA OD IGRALCA
		int igralecY = Mathf.RoundToInt((izhodisce.z-lokacijaIgralec.z)/10);
		int sovraznikX = Mathf.RoundToInt((izhodisce.x-lokacijaSovraznik.x)/10);//IZRAČUNAJ RAZDALJO IZHODIŠČA OD SOVRAŽNEGA TANKA
		int sovraznikY = Mathf.RoundToInt((izhodisce.z-lokacijaSovraznik.z)/10);

		switch(nalozenLevel)
		{
			case 1:
				Vector2 nakljucnaTocka = randomKoordinate();										//DOBI NAKLJUČNE KOORDINATE PROSTE TOČKE NA MAPI
				// DobiPot gets the goal first and the enemy's own cell second; Point takes row (y)
				// then column (x), so the random point's fields are swapped to match.
				trenutnaPot = astar.DobiPot(new Point((int)nakljucnaTocka.y,(int)nakljucnaTocka.x),new Point(sovraznikY,sovraznikX),matrikaMape);
				break;
			case 2:
				if(globalne.nikoliVidel)															//AKO SOVRAŽNIK IGRALCA ŠE NI VIDEL IZVEDI ISTO KOT V LEVELU 1
				{
					Vector2 nakljucnaTocka2 = randomKoordinate();
					trenutnaPot = astar.DobiPot(new Point((int)nakljucnaTocka2.y,(int)nakljucnaTocka2.x),new Point(sovraznikY,sovraznikX),matrikaMape);
				}
				else																				//SICER PLANIRAJ POT DO IGRALCA
				{
					trenutnaPot = astar.DobiPot(new Point(igralecY,igralecX),new Point(sovraznikY,sovraznikX),matrikaMape);
				}
				break;
			default:
				trenutnaPot = astar.DobiPot(new Point(igralecY,igralecX),new Point(sovraznikY,sovraznikX),matrikaMape);
				break;
			
			
		}

		// Node 0 is the enemy's own cell, so driving starts at node 1; a path of one node has no
		// node to drive to, so the path is planned again in the next frame.
		if(trenutnaPot.Count < 2)																	//CILJ JE ŽE DOSEŽEN
		{
			globalne.ZnovaZacniASTAR = true;														//PLANIRAJ ZNOVA
			return;
		}
		trenutnaTocka = 0;																			//PRVO VOZLIŠČE JE TRENUTNA LOKACIJA
		trenutnaTocka++;																			//ZAČNEMO Z NASLEDNJIM VOZLIŠČEM
		
		peljiTankDoTocke(new Point(trenutnaPot[trenutnaTocka].pozicija.y,trenutnaPot[trenutnaTocka].pozicija.x));
	}

	IEnumerator Stoparica(int cas) {																//ČASOVNIK PRED ZAČETKOM PLANIRANJA
		yield return new WaitForSeconds(cas);
		premikanjeSovraznika();
	}

	/*
	 * FUNKCIJA IZ VOZLIŠČA MREŽE IZRAČUNA KOORDINATE TOČKE NA MAPI
	 * */
	private void peljiTankDoTocke(Point ciljna)
	{
		// Grid to world is the inverse of the mapping above. Example: node (x 3, y 2) gives world
		// x 142 - 30 = 112, z 182 - 20 = 162, at the tank's current height.
		koordinateTocke = Vector3.zero;

		koordinateTocke.x = izhodisce.x - ciljna.x*10;
		koordinateTocke.y = transform.position.y;		//VIŠINA OSTANE ENAKA,
		koordinateTocke.z = izhodisce.z - ciljna.y*10;	//SPREMINJATA SE SAMO X IN Z

		// Moving the checkpoint here makes its trigger report arrival, rather than Vozi's exact
		// position test.
		checkPoint.transform.position = koordinateTocke;
		
		globalne.vozimG = false;																	//MED OBRAČANJEM NE VOZI
		globalne.obracamG = true;																	//TANK SE MORA OBRNITI PROTI TOČKI
	}
	
	/*
	 * FUNKCIJA OBRNE TANK PROTI CILJNI TOČKI
	 * */
	private void Obracaj()
	{
		// Rotation runs in LateUpdate so it applies after Update's ZnovaZacniASTAR and vozimG
		// handling in the same frame.
		Vector3 ciljnaTocka = koordinateTocke - transform.position;			
		Quaternion kot = Quaternion.LookRotation(ciljnaTocka, Vector3.up);	//IZRAČUNAJ CILJNI KVATERNION
		
		// Slerp by deltaTime * rate eases toward the target; turning stops once within 1 degree
		// and driving begins.
		transform.rotation = Quaternion.Slerp(transform.rotation, kot, Time.deltaTime * hitrostRotacije);		//POSTOPOMA OBRNI GLEDE NA ENOTO ČASA
		
		if(Vector3.Angle(koordinateTocke - transform.position, transform.forward) < 1.0f)
		{
			globalne.obracamG = false;															//AKO SMO OBRNJENI PROTI TOČKI SE NEHAJ OBRAČATI
			globalne.vozimG = true;																//IN ZAČNI Z VOŽNJO
		}
	}
	
	public void ObracajDaStreljas()
	{
		Quaternion kot = Quaternion.LookRotation(tezisceIgralec.position - tezisceSovraznik.position);	//IZRAČUNAJ CILJNI KVATERNION
		
		transform.rotation = Quaternion.Slerp(transform.rotation, kot, Time.deltaTime * hitrostRotacije);		//POSTOPOMA OBRNI GLEDE NA ENOTO ČASA
		
		// Shooting is allowed within 2.5 degrees; the flag is only set here, never cleared.
		if(Vector3.Angle(tezisceIgralec.position - tezisceSovraznik.position, transform.forward) < 2.5f)	//in obrne tako blizu, da je možno streljanje
		{
			globalne.pripravljenDaStreljam = true;
		}
		
	}
	
	/*
	 * FUNKCIJA OMOGOČA SOVRAŽNEMU TANKU GIBANJE
	 * PREMIK SE IZVAJA GLEDE NA ENOTO ČASA IN HITROST TANKA
	*/
	private void Vozi()
	{
		transform.position += transform.forward * Time.deltaTime * hitrost;						//MENJAJ TRENUTNO POZICIJO GLEDE NA FORWARD VEKTOR
		
		// Exact float equality rarely holds after frame steps; arrival is in practice signalled by
		// the checkpoint trigger.
		if(transform.position == koordinateTocke)												//AKO SMO DOSEGLI LOKACIJO
		{
			globalne.vozimG = false;															//USTAVI VOŽNJO
		}
	}
	
	/*
	 * FUNKCIJA POVEČA TRENUTNO TOČKO. ČE NASLEDNJA NE OBSTAJA, SE NEHAMO GIBATI IN PLANIRAMO NOVO POT,
	 * SICER SE OBRNEMO PROTI NASLEDNJI TOČKI
	 * */
	public void CPDosezen()
	{
		trenutnaTocka++;																		//NASLEDNJA TOČKA V POTI
		// After the last node the tank stops and plans a new path from where it stands.
		if(trenutnaTocka == trenutnaPot.Count)													//PREVERJANJE ZADNJE TOČKE
		{
			globalne.obracamG = false;															//NEHAJ SE OBRAČATI
			globalne.vozimG = false;															//NEHAJ VOZITI
			premikanjeSovraznika();																//IZRAČUNAJ NOVO POT
		}
		else
		{
			peljiTankDoTocke(new Point(trenutnaPot[trenutnaTocka].pozicija.y,trenutnaPot[trenutnaTocka].pozicija.x));
		}
	}
	
	/*
	 * FUNKCIJA VRNE NAKLJUČNO PROSTO TOČKO NA MAPI
	*/
	private Vector2 randomKoordinate()
	{
		while(true)											//PONAVLJAJ, DOKLER NE NAJDEŠ PROSTE TOČKE
		{
			int randomI = Random.Range(0, 16);				//VSA DOSEGLJIVOST NAŠE REŠETKE
			int randomJ = Random.Range(0, 9);

			if(matrikaMape[randomJ][randomI] == 0)			//NA TEM POLJU JE VOŽNJA DOVOLJENA
			{
				Vector2 koordinate = Vector2.zero;
					
				koordinate.x = randomJ;
				koordinate.y = randomI;

				return koordinate;
			}
		}
	}
}
