using UnityEngine;

public abstract class MilitaryShip : ArmedShip{

    /// <summary>
    /// Time is in seconds, compared against Time.time.
    /// </summary>
    private int timeToPersistAttack = 40; // Tempo dopo aver ricevuto l'ultimo attacco entro il quale la nave continuerà ad attaccare

    /// <summary>
    /// Metodo che verifica se una nave deve ignorare il kraken che l'attacca
    /// </summary>
    /// <returns>True se deve continuare ad attaccare il kraken</returns>
    public bool ContinueAttack()
    {
        // Keeps attacking for up to 40 s after the last hit, unless life is low, even if the
        // kraken has left range.
        if (Time.time - timeLastAttackReceived <= timeToPersistAttack && ! IsLifeLow())
            return true;
        else
            return false;
    }
}
