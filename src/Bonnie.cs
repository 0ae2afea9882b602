/*
 * Bonnie's route: MoveSet lists his rooms, and CreeTab maps the current room to the MoveSet
 * indexes ChangerPiece may choose from next.
 */
namespace belviLix
{
    public class Bonnie : Animatronic
    {
        public Bonnie(int index, int niveauIA, string piece) : base(index, niveauIA, piece)
        {
            Nom = "Bonnie";
            MoveSet = ["1A", "1B", "5", "3", "2A", "2B", "attaque"];
            CamStall = false;
        }

        /// <summary>
        /// Example: from "3" the options are [2, 5], that is "5" or "2B"; from "2A" or "2B" one
        /// option is index 6, "attaque"; leaving "attaque" always leads to index 5, "2B".
        /// </summary>
        public override void CreeTab()
        {
            if (Piece == "1A")
            {
                indexTabPieceSuivante = [1];
            }
            else if (Piece == "1B")
            {
                indexTabPieceSuivante = [2, 3];
            }
            else if (Piece == "5")
            {
                indexTabPieceSuivante = [1, 4];
            }
            else if (Piece == "3")
            {
                indexTabPieceSuivante = [2, 5];
            }
            else if (Piece == "2B")
            {
                indexTabPieceSuivante = [4, 6];
            }
            else if (Piece == "2A")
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
