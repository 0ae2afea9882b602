/*
 * Freddy's route: MoveSet lists his rooms, and CreeTab maps the current room to the MoveSet
 * indexes ChangerPiece may choose from next.
 */
namespace belviLix
{
    public class Freddy : Animatronic
    {        

        public Freddy(int index, int niveauIA, string piece) : base(index, niveauIA, piece)
        {
            Nom = "Freddy";
            MoveSet = ["1A", "1B", "7", "4A", "4B", "attaque"];
            CamStall = true;
        }

        /// <summary>
        /// Example: from "7" he goes to "1B" or "4A"; from "4A" to "4B" or "attaque"; leaving
        /// "attaque" always puts him in "4B".
        /// </summary>
        public override void CreeTab()
        {
            if(Piece == "1A")
            {
                indexTabPieceSuivante = [1];
            }
            else if(Piece == "1B")
            {
                indexTabPieceSuivante = [2];
            }
            else if(Piece == "7")
            {
                indexTabPieceSuivante = [1, 3];
            }
            else if (Piece == "4B")
            {
                // Despite the order in MoveSet, 4B leads back to 7 (index 2) or on to attack
                // (index 5).
                indexTabPieceSuivante = [2, 5];
            }
            else if(Piece == "4A")
            {
                indexTabPieceSuivante = [4, 5];
            }
            else if(Piece == "attaque")
            {
                indexTabPieceSuivante = [4];
            }
        }


    }
}
