using System;
using System.IO.Ports;
using UnityEngine;

/// <summary>
/// Reads one command byte per frame from the player's controller on COM7 and drives the player's
/// tank; also sends ammo and energy codes back.
/// </summary>
public class SerialPovezava : MonoBehaviour {
	/*
	 * SERIJSKA POVEZAVA S KRMILNIKOM IGRALČEVEGA TANKA
	*/
	
	public int count;
	private static SerialPort sp = new SerialPort("COM7", 9600);									//OBJEKT SERIJSKEGA PORTA
	
	public float hitrost = 10.0f;												//HITROST VOZILA V SMERI X
	public float hitrostRotacije = 30.0f;										//HITROST OBRAČANJA TANKA
	
	private float premik;														//PREMIK V TRENUTNEM OKVIRJU
	private float rotacija;														//ROTACIJA V TRENUTNEM OKVIRJU
	private Globalne globalne;													//KLASA GLOBALNE
	
	private bool ponastavljeno;													//GLOBALNA SPREMENLJIVKA ZA NEHANJE POŠILJANJA KODE ZA PONASTAVITEV RAKET
	private bool ponastavljeno2;												//GLOBALNA SPREMENLJIVKA ZA NEHANJE POŠILJANJA KODE ZA PONASTAVITEV ENERGIJE
	
	private bool hitrostNastavljenaP;											//ZASTAVICA ZA PREMIK (+X)
	private bool rotacijanastavljenaP;											//ZASTAVICA ZA ROTACIJO (DESNO)
	
	private bool hitrostNastavljenaM;											//ZASTAVICA ZA PREMIK (-X)
	private bool rotacijanastavljenaM;											//ZASTAVICA ZA ROTACIJO (LEVO)

	void Start () {
		OpenConnection();																//ODPRI POVEZAVO
		globalne = (Globalne)GameObject.Find ("Globalne").GetComponent ("Globalne");	//pridobi objekt globalnih spremenljivk
	}
	
	void Update () {

		// Sends 'p' once when ammo reaches 5; the flag is cleared after each shot so a refill is
		// reported again.
		if(globalne.steviloRaket == 5 && !ponastavljeno)								//AKO JE STEVILO RAKET MAKSIMALNO IN KODA ŠE NI BILA POSLANA
		{
			sp.Write("p");																//POŠLJI KODO
			ponastavljeno = true;
		}
		
		// Each energy drop sends 'h' and re-arms the one-time 'j' message for full energy.
		if(globalne.energijaZmanjsana)													//AKO SE JE ENERGIJA ZMANJSALA IZVEDI
		{
			sp.Write("h");																//POSLJI KODO ZA ZMANJŠANJE ENERGIJE
			globalne.energijaZmanjsana = false;
			ponastavljeno2 = false;
		}
		
		if(globalne.energija == 100 && !ponastavljeno2)									//AKO JE ENERGIJA POLNA IN KODA ŠE NI BILA POSLANA
		{
			sp.Write("j");																//POŠLJI KODO ZA POLNO ENERGIJO
			ponastavljeno2 = true;
		}
		
		if(sp.IsOpen)																	//AKO JE POVEZAVA ODPRTA
		{
			try
			{
				char ukaz = (char)sp.ReadByte();										//PREBERI UKAZ
				
				if(ukaz == 'g' && globalne.dovoliStreljanjeZGamepadom)					//AKO JE PRIŠEL UKAZ ZA STREL IN JE STRELJANJE DOVOLJENO
				{
					globalne.strelZGamepadom = true;
					sp.Write("z");														//POŠLJI POTRDITVENO KODO
					ponastavljeno = false;
				}
				
				if(ukaz == 'p' && !globalne.pavzirano)									//UKAZ ZA PAVZO
				{
					globalne.pavziraj = true;
					globalne.pavzirano = true;
				}
				
				// Each flag is set once per key press and held until '1' arrives, so a single byte
				// keeps the tank moving over following frames.
				if(ukaz == 'w' && !hitrostNastavljenaP)									//VOŽNJA NAPREJ
				{
					premik = hitrost;
					hitrostNastavljenaP = true;
				}
				
				if(ukaz == 's' && !hitrostNastavljenaM)									//VOŽNJA NAZAJ
				{
					premik = -hitrost;
					hitrostNastavljenaM = true;
				}
				
				if(ukaz == 'a' && !rotacijanastavljenaM)								//OBRAČANJE LEVO
				{
					rotacija = -hitrostRotacije;
					rotacijanastavljenaM = true;
				}
				
				if(ukaz == 'd' && !rotacijanastavljenaP)								//OBRAČANJE DESNO
				{
					rotacija = hitrostRotacije;
					rotacijanastavljenaP = true;
				}
				
				// '1' clears the held flags, but premik and rotacija keep their last values. They
				// then decay only through the per-frame deltaTime scaling below.
				if(ukaz == '1')															//UKAZ ZA USTAVITEV
				{
					hitrostNastavljenaP = false;
					rotacijanastavljenaP = false;
					
					hitrostNastavljenaM = false;										//ISTO, SAMO ZA NEGATIVNO VOŽNJO
					rotacijanastavljenaM = false;										//ISTO, SAMO ZA NEGATIVNO ROTACIJO
				}
				
			}
			catch(System.Exception e)													//LOVI NAPAKE BRANJA
			{
					
			}
			
			// When both directions are held, the later check wins: backward beats forward and left
			// beats right.
			if(hitrostNastavljenaP)
			{
				premik = hitrost;
			}
			
			if(hitrostNastavljenaM)
			{
				premik = -hitrost;
			}
			
			if(rotacijanastavljenaP)
			{
				rotacija = hitrostRotacije;
			}
			
			if(rotacijanastavljenaM)
			{
				rotacija = -hitrostRotacije;
			}
			
			// Per-frame scaling: at 10 units/s and 0.02 s per frame the step is 0.2. The stored
			// value is overwritten, so without held flags it shrinks each frame.
			premik *= Time.deltaTime;													//V SKLADU Z ENOTO ČASA IZRAČUNAJ PREMIK
			rotacija *= Time.deltaTime;													//V SKLADU Z ENOTO ČASA IZRAČUNAJ ROTACIJO
			
			// Driving is along local -x, so the model's forward faces local -x.
			transform.Translate(-premik, 0, 0);											//PREMIKAJ
			transform.Rotate(0, rotacija, 0);											//ROTIRAJ
		}
	}
	
	/*
	 * ODPRE SERIJSKI PORT
	*/
	public static void OpenConnection() 
	{ 
		if (sp != null) 											//AKO OBJEKT OBSTAJA
		{ 
			if (sp.IsOpen)											//AKO JE PORT ŽE ODPRT, GA ZAPRI
			{
				sp.Close(); 
				sp.Open();											//IN GA ZNOVA ODPRI

				print ("Closing port, because it was already open!");
			} 
			else 													//AKO NI ODPRT
			{ 
				sp.Open(); 											//ODPRI PORT

				sp.ReadTimeout = 1;									//ČAS ČAKANJA PRI BRANJU
			} 
		} 
		else 														//AKO OBJEKT NE OBSTAJA 
		{ 
			if (sp.IsOpen)
				print("Port is already open"); 
			else
				print("Port == null"); 
		} 
	}
}
