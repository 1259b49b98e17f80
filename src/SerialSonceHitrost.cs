using UnityEngine;
using System.IO.Ports;
using System;

/// <summary>
/// Reads light and speed commands from the second controller on COM8 and applies them to the sun
/// and to the player's SerialPovezava.
/// </summary>
public class SerialSonceHitrost : MonoBehaviour {

	public int count;
	private static SerialPort sp = new SerialPort("COM8", 9600); //OBJEKT SERIJSKEGA PORTA
	
	public float hitrost = 10.0f;												//HITROST VOZILA V SMERI X
	public float hitrostRotacije = 30.0f;										//HITROST OBRAČANJA TANKA
	
	private float premik;
	private float rotacija;

	private Globalne globalne;													//KLASA GLOBALNE
	
	private bool ponastavljeno;
	private bool ponastavljeno2;

	public Light sonce;															//SONCE V SCENI, katero mora biti nastavljeno preko urejevalnika

	private SerialPovezava sPov;												//KLASA SERIAL POVEZAVA IGRALČEVEGA TANKA

	void Start () {
		OpenConnection();													//ODPRI SERIJSKO POVEZAVO
		globalne = (Globalne)GameObject.Find ("Globalne").GetComponent ("Globalne");					//PRIDOBI OBJEKT GLOBALNE
		
		sPov = (SerialPovezava)GameObject.Find ("TankIgralec").GetComponent ("SerialPovezava");			//PRIDOBI SERIAL POVEZAVO IGRALČEVEGA TANKA
	}
	
	void Update () {

		if(sp.IsOpen)														//preveri, ali je port odprt
		{
			try
			{
				// With the 4 ms ReadTimeout an idle frame throws and is ignored; one byte is
				// handled per frame.
				char ukaz = (char)sp.ReadByte();								//preberi ukaz
				if(ukaz == 'l'){nastaviLuc (1);}								//nastavi jakost luči
				if(ukaz == 'k'){nastaviLuc (2);}
				if(ukaz == 'j'){nastaviLuc (3);}
				/*-----------------------------------*/
				if(ukaz == 'b'){nastaviHitrost (1);}							//nastavi stopnjo hitrosti
				if(ukaz == 'c'){nastaviHitrost (2);}
				if(ukaz == 'e'){nastaviHitrost (3);}
				if(ukaz == 'f'){nastaviHitrost (4);}
				if(ukaz == 'h'){nastaviHitrost (5);}
				if(ukaz == 'i'){nastaviHitrost (6);}
			}
			catch(System.Exception e)										//lovi napake branja
			{
					
			}
				
			// premik and rotacija are never set in this class, so these lines move nothing unless
			// they are changed elsewhere.
			premik *= Time.deltaTime;										// mnozi hitrost s casovno enoto
			rotacija *= Time.deltaTime;
				
			transform.Translate(-premik, 0, 0);
			transform.Rotate(0, rotacija, 0);
		}
	}
	
	
	public static void OpenConnection() 
	{ 
		if (sp != null)
		{ 
			if (sp.IsOpen)
			{
				sp.Close(); 
				sp.Open();

				print ("Closing port, because it was already open!");
			} 
			else 
			{ 
				sp.Open(); 

				sp.ReadTimeout = 4;
			} 
		} 
		else 
		{ 
			if (sp.IsOpen)
				print("Port is already open"); 
			else 
				print("Port == null"); 
		} 
	}
	
	/*
	 * FUNKCIJA NASTAVLJA LUČ GLEDE NA PODATKE S KRMILNIKA
	 * */
	void nastaviLuc(int stopnja){
		switch (stopnja) {
		case 1:
				sonce.intensity = 0.2f;
			break;
		case 2:
				sonce.intensity = 0.7f;
			break;
		case 3: 
				sonce.intensity = 1.4f;
			break; 
		}
	}
	
	
	/*
	 * FUNKCIJA NASTAVI HITROST IN HITROST ROTACIJE TANKA GLEDE NA STOPNJO S KRMILNIKA
	 * */
	void nastaviHitrost(int stopnja){
		switch (stopnja) {
		case 1:
				sPov.hitrost = 10.0f;
				sPov.hitrostRotacije = 30.0f;
			break;
		case 2:
				sPov.hitrost = 15.0f;
				sPov.hitrostRotacije = 45.0f;
			break;
		case 3: 
				sPov.hitrost = 20.0f;
				sPov.hitrostRotacije = 60.0f;
			break; 
		case 4: 
				sPov.hitrost = 25.0f;
				sPov.hitrostRotacije = 75.0f;
			break; 
		case 5: 
				sPov.hitrost = 30.0f;
				sPov.hitrostRotacije = 90.0f;
			break; 
		case 6: 
				sPov.hitrost = 35.0f;
				sPov.hitrostRotacije = 105.0f;
			break; 
		}
	}
	
}
