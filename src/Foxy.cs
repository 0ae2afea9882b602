/*
 * Foxy follows a straight path through MoveSet: "1C", "1", "2", "3", then "attaque", and from
 * "attaque" back to "1".
 */
namespace belviLix
{
    public class Foxy : Animatronic
    {
        public Foxy(int index, int niveauIA, string piece) : base(index, niveauIA, piece)
        {
            Nom = "Foxy";
            MoveSet = ["1C","1", "2", "3", "attaque"];
            CamStall = true;
        }

        /// <summary>
        /// For the room at index i the only option is i + 1; for example "2" (index 2) leads to
        /// "3". For "attaque" (index 4), the match sets [5] and the check in the same iteration
        /// then replaces it with [1].
        /// </summary>
        public override void CreeTab()
        {
            for (int i = 0; i < MoveSet.Length; i++)
            {
                if (Piece == MoveSet[i])
                {
                    indexTabPieceSuivante = [i+1];
                }
                if(Piece == "attaque")
                {
                    indexTabPieceSuivante = [1];
                }
            }
        }


    }
}
