using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Takes a screenshot, applies an 8x8 block DCT per colour channel, drops coefficients by zigzag
/// rank, and writes a bit-packed .bin file next to a PNG copy.
/// </summary>
public class klicdct : MonoBehaviour {

	private int[] kodirano = new int[1];							//GLOBALNE SPREMENLJIVKE
	private bool[] vseskup;
	private double[,] originalR;
	private double[,] originalG;
	private double[,] originalB;
	private Color[] barve;
	private double[,] stisnjenaRGB;
	
	private double[,] DCTMatrika;
	private double[,] DCTMatrikaT;
	
	private double[,] vmesniProdukt;
	private int[] rezultat = new int[1];
	private int stevecstevil;
	
	private int[,] matrikastiskanja = new int[8, 8];
	private double[,] c1ji = new double[8, 8];
	private double[,] c2ji = new double[8, 8];
	private int[,] matrika2 = new int[8, 8];
	
	private int kodiranavisina;
	private int stevilobitov;
	private int kodiranasirina;
	public int stopnjaStiskanja;									//STOPNJA STISKANJA
	private int stopnjaStiskanjai;

	private Globalne kGlobalne;
	private int count;												//ŠTEVEC
	int slikaID;													//ID SHRANJENE SLIKE
	public Texture2D Original;										//ORIGINALNA TEKSTURA

	public bool galerija;
	public bool brisiBazo;											//BOOL AKO BRIŠEMO BAZO PLAYERPREFS
	private bool bazaZbrisana;										//PRIVATE BOOL AKO JE BAZA ZBRISANA
		
	private string SLIKA = "SLIKA";									//STRING IMENA ZA SLIKO V PLAYERPREFS
	bool[] bitiZNiclami = new bool[12];								//ZAČASNA SHRAMBA BITOV
	private bool[] bitiBrezNicel;									//ZAČASNA SHRAMBA BITOV BREZ VODILNIH NIČEL
	
	void Update(){
		if(brisiBazo == true && bazaZbrisana == false){
			PlayerPrefs.DeleteAll();								//ZBRIŠEMO PLAYERPREFS
			bazaZbrisana = true;
        }
    }
	
	void Start(){
		kGlobalne = (Globalne)GameObject.Find ("Globalne").GetComponent ("Globalne");	//PRIDOBIMO GLOBALNE
		slikaID = PlayerPrefs.GetInt(SLIKA);											//PREBEREMO ŠTEVILO SLIK IZ PLAYERPREFS
	}
	
	void OnGUI(){
		if (kGlobalne.zacetekIgre) {																	//AKO SMO ZAČELI IGRO
				if (GUI.Button (new Rect (Screen.width - Screen.width * 0.95f, Screen.height - Screen.height * 0.85f, 70, 20), "DCT")) {					//AKO JE BIL PRITISNJEN GUMB
						slikaID = PlayerPrefs.GetInt (SLIKA);											//PREBEREMO ŠTEVILO SLIK
						// The image counter is raised before encoding, so both files are named
						// with slikaID + 1.
						PlayerPrefs.SetInt (SLIKA, slikaID + 1);										//POVEČAMO ŠTEVILO SLIK
						rezultat = new int[1];
						kodirano = new int[1];
						matrikastiskanja = new int[8, 8];
						c1ji = new double[8, 8];
						c2ji = new double[8, 8];
						matrika2 = new int[8, 8];
						StartCoroutine (ScreenshotEncode());											//ZAČNEMO KODIRANJE
				}	
		}		
	}
	
	private IEnumerator ScreenshotEncode() {
        // Pixels can only be read after the frame has been rendered, so the read waits for end of
        // frame.
        yield return new WaitForEndOfFrame();
		Texture2D texture;																				//ZAČASNA TEKSTURA
		texture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);				//USTVARIMO TEKSTURO
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0,0);							//PREBEREMO ZASLON
        texture.Apply();
		yield return 0;
		barve = texture.GetPixels();																	//PRIDOBIMO BARVE
		
		originalR = new double[Screen.height, Screen.width];											//RGB BARVE V MATRIKAH
		originalG = new double[Screen.height, Screen.width];
		originalB = new double[Screen.height, Screen.width];			
		NapolniRGB();																					//NAPOLNIMO MATRIKE

		IzvediDCT();																					//IZVEDEMO KODIRANJE
			
		System.IO.File.WriteAllBytes(Application.persistentDataPath + "/slika" + (slikaID+1).ToString() + ".png", texture.EncodeToPNG());

        DestroyObject(texture);																			//UNIČIMO TEKSTURO
	}
	
	private void NapolniRGB(){																			//FUNKCIJA NAPOLNI RGB MATRIKE
		for(int i = 0; i<Screen.height; i++){
			for(int j=0; j<Screen.width; j++){
				// GetPixels gives rows from the bottom, so row 0 of the matrices is the bottom of
				// the screen.
				originalR[i,j] = barve[i*Screen.width+j].r*255f;
				originalG[i,j] = barve[i*Screen.width+j].g*255f;
				originalB[i,j] = barve[i*Screen.width+j].b*255f;
			}
		}
	}
	private void IzvediDCT(){																			//FUNKCIJA IZVAJA DISKRETNO KOSINUSNO TRANSFORMACIJO
		int visina = Screen.height;																		//VIŠINA ZASLONA
		int sirina = Screen.width;																		//ŠIRINA ZASLONA
		
		// Room for padded dimensions. Example: height 600 gives 600 + 8 - 0 = 608, so an exact
		// multiple of 8 still gains a block.
		kodirano = new int[3*(visina + (8-visina%8))*(sirina + (8-sirina%8))];							//KODIRANE VREDNOSTI
		stevecstevil = 0;																				//ŠTEVEC KODIRANIH VREDNOSTI
		
		vseskup = new bool[visina*sirina*22*3];															//VSI BITI
		stevilobitov = 0;																				//ŠTEVILO BITOV
		
		NapolniMatrikoStiskanja();																		//MATRIKA STISKANJA
		NapolniDCTMatriko();																			//MATRIKA DCT
		ShraniVrednosti();
		
		// Header of 36 bits: 16 for height, 16 for width, 4 for compression level. Level must fit
		// 0 to 15.
		Array.Copy(IntVBinarno(visina, 16), vseskup, 16);												//VIŠINA V GLAVI
		Array.Copy(IntVBinarno(sirina, 16), 0, vseskup, 16, 16);										//ŠIRINA V GLAVI
		Array.Copy(IntVBinarno(stopnjaStiskanja, 4), 0, vseskup, 32, 4);								//STOPNJA STISKANJA V GLAVI
		stevilobitov = 36;
		for(int i = 0; i < visina; i += 8){																//ZANKA, KI ŠTEJE VIŠINO PO 8
			for(int j = 0; j < sirina; j += 8){															//ZANKA, KI ŠTEJE ŠIRINO PO 8
				double[,] razlikaR = new double[8,8];													//8X8 R MATRIKA
				double[,] razlikaG = new double[8,8];													//8X8 G MATRIKA
				double[,] razlikaB = new double[8,8];													//8X8 B MATRIKA
				
				// Edge blocks copy only the pixels that exist; the rest of the 8x8 block stays 0,
				// which becomes -128 after centring.
				if((i > (visina - 8) && (visina % 8 != 0)) || (j >= (sirina - 8) && (sirina % 8 != 0)) ) {			//AKO SMO NA ROBOVIH
					if(i > visina - 8 && j < sirina-8){													//SPODNJI ROB
						Prepisi(razlikaR, originalR, visina-i, 8, i, j);
						Prepisi(razlikaG, originalG, visina-i, 8, i, j);
						Prepisi(razlikaB, originalB, visina-i, 8, i, j);
					}
					else if(i < visina-8 && j > sirina-8){												//DESNI ROB
						Prepisi(razlikaR, originalR, 8, sirina-j, i, j);
						Prepisi(razlikaG, originalG, 8, sirina-j, i, j);
						Prepisi(razlikaB, originalB, 8, sirina-j, i, j);
					}
					else{																				//DESNI SPODNJI KOT
						Prepisi(razlikaR, originalR, visina-i, sirina-j, i, j);
						Prepisi(razlikaG, originalG, visina-i, sirina-j, i, j);
						Prepisi(razlikaB, originalB, visina-i, sirina-j, i, j);
					}
				}
				else{																					//AKO NE
					Prepisi(razlikaR, originalR, 8, 8, i, j);
					Prepisi(razlikaG, originalG, 8, 8, i, j);
					Prepisi(razlikaB, originalB, 8, 8, i, j);
				}	
				DCTMnozenjeMatrik(razlikaR);														//DCT PO R
				DCTMnozenjeMatrik(razlikaG);														//DCT PO G
				DCTMnozenjeMatrik(razlikaB);														//DCT PO B
			}
		}
		Array.Resize(ref kodirano,  stevecstevil);													//KODIRANE VREDNOSTI NOVE VELIKOSTI
		TvorbaKodiranegaNiza(kodirano);																//TVORI NIZ BITOV
		// Pads with zero bits to a whole byte, because Shrani packs 8 bits per byte and would drop
		// a partial byte.
		if(stevilobitov%8 != 0){																	//AKO ŠTEVILO BITOV NI DELJIVO Z 8 
			int shraniBits = stevilobitov;															//SHRANIMO ŠTEVEC BITOV
			for(int i = 0; i < 8-shraniBits%8; i++){												//DOPOLNIMO DO CELEGA BAJTA
				vseskup[stevilobitov] = false;
				stevilobitov+=1;
			}
		}
		Array.Resize(ref vseskup, stevilobitov);
		Shrani(vseskup);																			//SHRANI V DATOTEKO
	}
	
	public void Shrani(bool[] bools){																//FUNKCIJA ZA SHRANJEVANJE BOOL PODATKOV V BINARNE PODATKE
        // Bits are packed most significant first. Example:
        // true,false,false,false,false,false,false,true gives 0x81.
        byte[] bytes = new byte[bools.Length / 8];
        for (int i = 0; i < bools.Length; i += 8)
        {
            for (int j = i; j < i + 8; j++)
            {
                bytes[i / 8] <<= 1;
                if (bools[j])
                    bytes[i / 8] |= 1;
            }
        }
 
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/screen" + (slikaID+1).ToString() + ".bin", bytes);
		print("shranil sliko " + (slikaID+1).ToString());
		count ++;
	}
///////////////////////////////////////////////////////////////////////////////////////////////////
//NAPOLNILNE FUNKCIJE
///////////////////////////////////////////////////////////////////////////////////////////////////
	
	private void NapolniMatrikoStiskanja(){
		int stevilo = 2033;
		int velikost = 7;
		int[,] pomozna = new int[8, 8];
		
		bool stop = false;
		
		int i = 0;
		int j = 0;
		
		int cikcak = 15;
		
		do{
			pomozna[j,i] = stevilo;
			matrikastiskanja[j,i] = cikcak;
			if(i > 0 && j < velikost && (pomozna[j+1,i-1] < stevilo )){
				i--;
				j++;
			}else if(i < velikost && j > 0 && (pomozna[j-1,i+1] < stevilo)){
				i++;
				j--;
			} else if(i > 0 && i < velikost){
				i++;
				cikcak--;
			} else if( j > 0 && j < velikost){
				j++;
				cikcak--;
			} else if(i < velikost){
				i++;
				cikcak--;
			} else{
				stop = true;
			}
		}while(!stop);	
	}
	
	private void NapolniDCTMatriko(){
		DCTMatrika = new double[8, 8];
		for(int i = 0; i < 8; i++)
		{
			for(int j = 0; j < 8; j++)
			{
				// Orthonormal DCT-II basis: row 0 is 1/sqrt(8), other rows are
				// sqrt(2/8)·cos((2j+1)iπ/16).
				if(i == 0)
					DCTMatrika[0, j] = 1.0 / System.Math.Sqrt(8);
				else
					DCTMatrika[i, j] = System.Math.Sqrt(1.0 / 4) * System.Math.Cos((2 * j + 1) * i * System.Math.PI / (2.0 * 8));
			}
		}
	}
	
	private void ShraniVrednosti(){
		for(int i = 0; i < 8; i++)
		{
			for(int j = 0; j < 8; j++)
			{
				if(i == 0){
					c1ji[i, j] = 1.0 / System.Math.Sqrt(2);
				}
				else{
					c1ji[i, j] = 1.0;
				}
				if(j == 0){
					c2ji[i, j] = 1.0 / System.Math.Sqrt(2);
				}
				else{
					c2ji[i, j] = 1.0;
				}
			}
		}
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////
	//POMOŽNE FUNKCIJE
	///////////////////////////////////////////////////////////////////////////////////////////////////
	
	/// <summary>
	/// FUNKCIJA IZ INTA PRETVORI V BOOL POLJE PODANE DOLŽINE
	/// </summary>
	/// <param name="stevilo">ŠTEVILO ZA PRETVORBO</param>
	/// <param name="dolzina">ŠTEVILO BITOV</param>		
	private static bool[] IntVBinarno(int stevilo, int dolzina){
		// Most significant bit first; only the low dolzina bits are kept.
		bool[] bin = new bool[dolzina];
		for(int i = 0; i < dolzina; i++){								//ZANKA PO VSEH BITIH
			int vred = (1 << i) & (stevilo);
			bin[dolzina-1 - i] = !(vred == 0);
		}
		return bin;
	}
	private void Prepisi(double[,] del, double[,] original, int visina, int sirina, int starty, int startx){			//FUNKCIJA PREPIŠE DEL ORIGINALNE MATRIKE V BLOK
		for(int i = 0; i < visina; i++){
			for(int j = 0; j < sirina; j++){
				del[i,j] = original[starty+i,startx+j];
			}
		}
	}
	
	/// <summary>
	/// Walks the block in zigzag order, appending to kodirano and overwriting visited cells with
	/// 2033 to steer the walk; the block passed in is destroyed.
	/// </summary>
	private void CikCak(int[,] blok){																	//FUNKCIJA KODIRA MATRIKO V CIKCAK OBLIKI
		int stevilo = 2033;
		int velikost = 7;
		bool stop = false;
		
		int i = 0;
		int j = 0;
		
		do{
			kodirano[stevecstevil] = blok[j,i];															//PREPIS VREDNOSTI V KODIRANO POLJE
			stevecstevil+=1;
			blok[j,i] = stevilo;																		//OZNAČI POBRANO VREDNOST
			if(i > 0 && j < velikost && (blok[j+1,i-1] < stevilo )){									//KORAK DIAGONALNO NAVZDOL
				i--;
				j++;
			}else if(i < velikost && j > 0 && (blok[j-1,i+1] < stevilo)){								//KORAK DIAGONALNO NAVZGOR
				i++;
				j--;
			} else if(i > 0 && i < velikost){
				i++;
			} else if( j > 0 && j < velikost){
				j++;
			} else if(i < velikost){
				i++;
			} else{
				stop = true;																			//KONEC MATRIKE
			}
		}while(!stop);
	}
	
	private void DCTMnozenjeMatrik(double[,] matrika){													//GLAVNA FUNKCIJA ZA IZRAČUN DISKRETNE KOSINUSNE TRANSFORMACIJE
		int[,] koeficienti = new int[8,8];
		
		for(int i = 0; i < 8; i ++){																	//CENTRIRAMO VREDNOSTI
			for(int j = 0; j < 8; j++){
				// Centres 0 to 255 samples around 0 before the transform.
				matrika[i,j] -= 128;
			}
		}

		DCTMatrikaT = Transponiraj(DCTMatrika);
		// ZmnoziMatriki multiplies by the transpose of its second argument, so this product is
		// D·Bᵀ. The next step multiplies by Dᵀ.
		vmesniProdukt = ZmnoziMatriki(DCTMatrika, matrika);
		koeficienti = ZmnoziMatrikiInt(vmesniProdukt, DCTMatrikaT, true);
		
		CikCak(koeficienti);																						//KODIRAJ MATRIKO V CIKCAK OBLIKI
	}
	
	private double[,] Transponiraj(double[,] matrika){													//TRANSPONIRA MATRIKO
		double[,] transponirana = new double[8,8];
		for(int i = 0; i < 8; i++){
			for(int j = 0; j < 8; j++){
				transponirana[j,i] = matrika[i,j];
			}
		}
		return transponirana;
	}
	
	private double[,] ZmnoziMatriki(double[,] matrika1, double[,] matrika2){							//ZMNOŽI MATRIKO 1 S TRANSPONIRANO MATRIKO 2
		double[,] nova = new double[8,8];																//PRODUKT
		double vsota = 0;
		for(int i = 0; i < 8; i++){
			for(int j = 0; j < 8; j++){
				vsota = 0;
				for( int k = 0; k < 8; k++){
					vsota += matrika1[i,k] * matrika2[j,k];
				}
				nova[i,j] = vsota;
			}
		}
		return nova;
	}
	
private int[,] ZmnoziMatrikiInt(double[,] matrika1, double[,] matrika2, bool stiskaj){				//FUNKCIJA ZMNOŽI MATRIKI, PRI STISKANJU IZPUSTI KOEFICIENTE POD STOPNJO STISKANJA
		int[,] nova = new int[8,8];
		double vsota = 0;
		for(int i = 0; i < 8; i++){
			for(int j = 0; j < 8; j++){
				if(stiskaj == true){																	//AKO STISKAMO
					// Coefficients whose zigzag rank is at or below stopnjaStiskanja are left as
					// 0. The (int) cast truncates toward zero.
					if(matrikastiskanja[i,j] > stopnjaStiskanja){
						vsota = 0;
						for( int k = 0; k < 8; k++){
							vsota += matrika1[i,k] * matrika2[k,j];
						}
						nova[i,j] = (int)vsota;
					}
				}else{
					vsota = 0;
					for( int k = 0; k < 8; k++){
						vsota += matrika1[i,k] * matrika2[k,j];
					}
					nova[i,j] = (int)vsota;
				}
			}
		}
		return nova;
	}
	
	/// <summary>
	/// Each block begins with the DC coefficient: 1 sign bit and 11 bits of magnitude. A value
	/// directly after another value gets a '1' flag. After zeros it gets '0', then the run length,
	/// then a 4-bit length, a sign bit and the magnitude bits.
	/// </summary>
	private void TvorbaKodiranegaNiza(int[] matrika){													//FUNKCIJA TVORI KODIRAN NIZ BITOV: ZAPOREDJA NIČEL KODIRA Z DOLŽINO, OSTALE VREDNOSTI Z DOLŽINO, PREDZNAKOM IN BITI
		bool[] biti;
		bool predznak;																					//PREDZNAK
		bool[] bitiDolzine;
		int steviloNicel = 0;																			//ŠTEVEC ZAPOREDNIH NIČEL
		int l = 6;																						//dolžina zapisa števila ničel
		int l1 = 64;																					//preostale vrednosti v bloku
		for(int i = 0; i < matrika.Length; i++){														//ZANKA PO VSEH VREDNOSTIH
			// Run-length field width shrinks with the count of values left in the block. Example:
			// 20 left gives 5 bits.
			if(l1 < 2){
				l = 1;
			}else if(l1 < 4){
				l = 2;
			}else if(l1 < 8){
				l = 3;
			}else if(l1 < 16){
				l = 4;
			}else if(l1 < 32){
				l = 5;
			}
			if(i%64 == 0){																				//ZAČETEK BLOKA: DC KOEFICIENT
				if(matrika[i] < 0){																		//PREDZNAK
					predznak = true;
				}else{
					predznak = false;
				}
				vseskup[stevilobitov] = predznak;
				stevilobitov+= 1;
				Array.Copy(IntVBinarno( Math.Abs(matrika[i]), 11), 0, vseskup, stevilobitov, 11);		//11 BITOV ZA VREDNOST
				stevilobitov+= 11;
				l1 = 63;
				l = 6;
			}else if(matrika[i] == 0){																	//NIČLA
				steviloNicel++;
			}else if((steviloNicel > 0) && matrika[i] != 0){											//VREDNOST PO ZAPOREDJU NIČEL
				vseskup[stevilobitov] = false;
				stevilobitov+=1;
				if(stopnjaStiskanja < 11){
					// Below level 11, runs of 1 or 2 zeros early in the block cost a single extra
					// bit after the '01' prefix.
					if(steviloNicel < 3 && l1 > 16){													//KRATKO ZAPOREDJE NIČEL
						vseskup[stevilobitov] = true;						
						stevilobitov+=1;
						vseskup[stevilobitov] = steviloNicel == 2;										//ENA ALI DVE NIČLI
						stevilobitov+=1;
					}else{
						
						vseskup[stevilobitov] = false;
						stevilobitov+=1;
						biti = IntVBinarno(steviloNicel, l);											//ŠTEVILO NIČEL
						Array.Copy(biti, 0, vseskup, stevilobitov, l);
						stevilobitov+=l;
					}
				}else{
					biti = IntVBinarno(steviloNicel, l);												//SAME KOT ZGORAJ 
					Array.Copy(biti, 0, vseskup, stevilobitov, l);
					stevilobitov+=l;
				}
				l1-=steviloNicel;
				l1--;
				steviloNicel = 0;
				biti = IntVBinarnoBrezDolzine( Math.Abs(matrika[i]));					//BITI VREDNOSTI BREZ VODILNIH NIČEL
				bitiDolzine = IntVBinarno(biti.Length, 4);								//DOLŽINA ZAPISA VREDNOSTI
				if(matrika[i] < 0){
					predznak = true;
				}else{
					predznak = false;
				}
				Array.Copy(bitiDolzine, 0, vseskup, stevilobitov, 4);
				stevilobitov+=4;
				vseskup[stevilobitov] = predznak;
				stevilobitov+=1;
				Array.Copy(biti, 0, vseskup, stevilobitov, biti.Length);
				stevilobitov+=  biti.Length;
			}else if(matrika[i] != 0){
				biti = IntVBinarnoBrezDolzine( Math.Abs(matrika[i]));
				bitiDolzine = IntVBinarno(biti.Length, 4);												//DOLŽINA ZAPISA VREDNOSTI
				if(matrika[i] < 0){
					predznak = true;
				}else{
					predznak = false;															
				}
				l1--;
				vseskup[stevilobitov] = true;
				stevilobitov+=1;
				Array.Copy(bitiDolzine, 0, vseskup, stevilobitov, 4);
				stevilobitov+=4;
				vseskup[stevilobitov] = predznak;
				stevilobitov+=1;
				Array.Copy(biti, 0, vseskup, stevilobitov, biti.Length);
				stevilobitov+=  biti.Length;
			}
			// A block ending in zeros writes the trailing run and resets the width and count for
			// the next block.
			if(((i+1)%64 == 0) && (matrika[i] == 0)){													//KONEC BLOKA Z NIČLAMI
				biti = IntVBinarno(steviloNicel, l);
				vseskup[stevilobitov] = false;
				stevilobitov+=1;
				if(stopnjaStiskanja < 11){																//SAME KOT PREJ
					vseskup[stevilobitov] = false;
					stevilobitov+=1;
				}
				Array.Copy(biti, 0, vseskup, stevilobitov, l);
				stevilobitov+= l;
				l1-=steviloNicel;																			
				l = 6;
				steviloNicel = 0;																			
				l1 = 64;
			}
		}
	}
	
	/// <summary>
	/// Uses 12 bits and drops the leading zeros, returning one false bit for 0. Example: 5 gives
	/// 101.
	/// </summary>
	private bool[] IntVBinarnoBrezDolzine(int n){														//FUNKCIJA PRETVORI ŠTEVILO V BITE BREZ VODILNIH NIČEL
		for(int i = 0; i < 12; i++)
		{
			int vred = (1 << i) & (n);
			bitiZNiclami[11 - i] = !(vred == 0);
		}
		for(int i = 0; i < 12; i++){																	//POIŠČI PRVI POSTAVLJENI BIT
			if(bitiZNiclami[i] == true){
				bitiBrezNicel = new bool[12 - i];
				int zacetek = i;																		//ZAČETNI INDEKS
				for(int u = 0;u<12-zacetek;u++){
					bitiBrezNicel[u] = bitiZNiclami[i];
					i++;
				}
				break;
			}else if(i == 11){																			//AKO JE ŠTEVILO NIČ
				bitiBrezNicel = new bool[1];
				bitiBrezNicel[0] = false;
			}
		}
		return bitiBrezNicel;
	}
}
