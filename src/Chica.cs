/*
 * Chica's route: MoveSet names her rooms, and CreeTab turns the current room into the MoveSet
 * indexes ChangerPiece may choose from next.
 */
namespace belviLix
{
    public class Chica : Animatronic
    {
        public Chica(int index, int niveauIA, string piece) : base(index, niveauIA, piece)
        {
            Nom = "Chica";
            MoveSet = ["1A", "1B", "7", "6", "4A", "4B", "attaque"];
            CamStall = false;
        }

        /// <summary>
        /// Example: from "6" the options are "7" or "4A"; from "4A" or "4B" one option is
        /// "attaque"; leaving "attaque" always lands in "4B".
        /// </summary>
        public override void CreeTab()
        {
            if (Piece == "1A")
            {
                indexTabPieceSuivante = [1];
            }
            else if (Piece == "1B")
            {
                indexTabPieceSuivante = [2];
            }
            else if (Piece == "7")
            {
                indexTabPieceSuivante = [1, 3];
            }
            else if (Piece == "6")
            {
                indexTabPieceSuivante = [2, 4];
            }
            else if (Piece == "4B")
            {
                indexTabPieceSuivante = [4, 6];
            }
            else if (Piece == "4A")
            {
                indexTabPieceSuivante = [5, 6];
            }
            else if (Piece == "attaque")
            {
                indexTabPieceSuivante = [5];
            }
        }
    } 
}
