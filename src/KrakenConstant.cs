using UnityEngine;

public static class KrakenConstant
{
    // Livello massimo al quale si vuole fermare il kraken
	public static int livelloMax=6;
    //valori massimi di energia in base al livello del kraken, al raggiungimento il kraken passa al livello successivo
	public static int[] energiaMax={ 200 , 400 , 800 , 1600 , 3200 , 6400 };
	public static int[] attaccoMax={ 90 , 130 , 160 , 300 , 400 , 800 };
	public static int[] attaccoMin={ 50 , 90 , 130 , 180 , 350 , 500 };
	public static int[] consumo={ 1 , 2 , 5 , 7 , 10 , 20 };
	public static int[] maxNumKraken = { 1 , 2 , 2 , 3 , 3 , 4 };
}
