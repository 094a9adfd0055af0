/*
 * Builds the playing field at start. It creates the shared static hexagonal grid with a cell size
 * twice the tile prefab's x scale. It then places one prefab per cell: a border piece on the outer
 * ring, and either sea or an island elsewhere. Each piece is named by row and column, parented
 * under the "Griglia"-tagged object and registered globally. The grid is then handed to
 * FunzioniComuni for placement.
 */
using UnityEngine;

public class GrigliaEsagonaleConPrefab : MonoBehaviour
{
	public    Transform tilePrefab;
    public    Transform bordoPrefab;
    public    Transform isolaPrefab;
    /// <summary>
    /// Static, so getGriglia returns the one grid built by the latest Start, whichever instance is
    /// asked.
    /// </summary>
    public static GrigliaEsagonale griglia = null;
    // dimensioni della griglia
    private int righe = 32;
    private int colonne = 32;


    public GrigliaEsagonaleConPrefab()
    {
    }

    public GrigliaEsagonale getGriglia()
    {
        return griglia;
    }

    public int getRighe()
    {
        return righe;
    }    
    
    public int getColonne()
    {
        return colonne;
    }

    void Start ()
    {
    	// mi salvo in una griglia le dimensioni delle celle che compongono la griglia totale
    	griglia = new GrigliaEsagonale( righe, colonne, 2.0f * tilePrefab.localScale.x);

        Vector3 posT;
        Transform clone;
        // cerco l'oggetto con tag Griglia per poi inserire al suo interno i tile
        GameObject Griglia=GameObject.FindGameObjectWithTag("Griglia");
        int isolaGenerate=0;
        for(int r=0; r<righe; r++)
        {
        	for(int c=0; c<colonne; c++)
        	{
        		posT = new Vector3(griglia.get(r,c).x, 0.0f , griglia.get(r,c).y);
                if(isBordoPagina(r,c))
                {
                    clone = Instantiate(bordoPrefab, posT, Quaternion.identity) as Transform;
                }else
                {
                    // Range(1,17) yields 1..16, and only 9 is divisible by 9, so an inner cell has
                    // a 1-in-16 chance of becoming an island. Once 10 islands exist, every
                    // remaining cell gets a plain tile.
                    if(Random.Range(1,17)%9!=0 || isolaGenerate==10)
                    {
                        clone = Instantiate(tilePrefab, posT, Quaternion.identity) as Transform;
                    }else
                    {
                        clone = Instantiate(isolaPrefab, posT, Quaternion.identity) as Transform;
                        isolaGenerate++;
                    }
                }
                if (clone != null && Griglia != null)
                {
                    clone.transform.parent = Griglia.transform;
                    clone.transform.name = "tile_r"+r+"_c"+c;
                }
                gTheLittleKraken.AddInGameTiles(clone.gameObject);
        	}
		}
        FunzioniComuni.posizionaInGriglia(griglia);
    }

    /// <summary>
    /// With 32×32 cells, rows 0 and 31 and columns 0 and 31 count as border.
    /// </summary>
    private bool isBordoPagina(int riga, int colonna)
    {
        bool ritorno = false;
        if(riga==0)
            ritorno=true;
        if(riga>=righe-1)
            ritorno=true;
        if(colonna==0)
            ritorno=true;
        if(colonna>=colonne-1)
            ritorno=true;
        return ritorno;
    }        
}
