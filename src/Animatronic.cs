/*
 * Base class for a character that moves between rooms by chance. It keeps its current room as a
 * string, a MoveSet array of room names and an AI level. ChangerPiece first asks the subclass,
 * through CreeTab, to fill indexTabPieceSuivante with the MoveSet indexes reachable from the
 * current room. It then rolls a number from 1 to 20 and, if the roll is at most NiveauIA, picks
 * one of those indexes at random. Every assignment to Piece raises ChangementPiece, so listeners
 * see each move, including the reset done by Attaquer.
 */
using System;

namespace belviLix
{
    public abstract class Animatronic
    {
        private string _nom;
        private int _index;
        private string[] _moveSet;
        /// <summary>
        /// Holds MoveSet indexes, not room names, and is rebuilt by CreeTab before each move; if
        /// CreeTab matches no room it keeps its previous contents, which at first are two zeros.
        /// </summary>
        protected int[] indexTabPieceSuivante;
        private int _niveauIA;
        private int _nbActuelle;
        private bool _jumpscare;
        private string piece;
        private string pieceInitiale;
        private bool _camStall;
        

        protected Random rng = new Random();

        public Animatronic(int index, int niveauIA, string piece)
        {
            Index = index;
            NiveauIA = niveauIA;
            Piece = piece;
            indexTabPieceSuivante = new int[2];
            PieceInitiale = piece;
        }

        public event EventHandler? ChangementPiece;

        public string Nom { get => _nom; protected set => _nom = value; }

        public int Index { get => _index; private set => _index = value; }

        public string[] MoveSet { get => _moveSet; protected set => _moveSet = value; }

        public int NiveauIA { get => _niveauIA; set => _niveauIA = value; }

        public int NbActuelle { get => _nbActuelle; private set => _nbActuelle = value; }

        public bool Jumpscare { get => _jumpscare; protected set => _jumpscare = value; }

        /// <summary>
        /// The event fires on every assignment, even when the new room equals the old one.
        /// </summary>
        public string Piece { get => piece; protected set 
            { 
                if(value == null)
                {
                    throw new ArgumentNullException("ne peut être null");
                }

                piece = value; 
                if(ChangementPiece != null)
                {
                    ChangementPiece?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool CamStall { get => _camStall; set => _camStall = value; }
        public string PieceInitiale { get => pieceInitiale; set => pieceInitiale = value; }

        protected bool PeutBouger()
        {            
            // rng.Next(1, 21) yields 1 to 20, so level 0 never moves and 20 or more always moves;
            // level 3 moves on 3 rolls out of 20 (15%). NbActuelle keeps the last roll.
            NbActuelle = rng.Next(1, 21);
            if (NbActuelle <= NiveauIA)
            {
                return true;
            }           
            return false;
        }

        protected bool VerificationSanitaire()
        {
            if (PeutBouger())
            {
                return true;
            }
            return false;
        }
        public abstract void CreeTab();
        public void ChangerPiece()
        {
            CreeTab();                       
            int indexTab = 0;            
            if (VerificationSanitaire())
            {                
                // Example: Bonnie in "1B" has [2, 3], so indexTab 0 or 1 selects MoveSet[2] = "5"
                // or MoveSet[3] = "3". A failed roll leaves Piece untouched and raises no event.
                indexTab = rng.Next(0, indexTabPieceSuivante.Length);
                Piece = MoveSet[indexTabPieceSuivante[indexTab]];
            }
        }
        public bool Attaquer(bool porteOuvert)
        {
            // Succeeds only from the "attaque" room with the door open; the character then returns
            // to its starting room, which raises ChangementPiece, and Jumpscare stays true because
            // nothing here clears it.
            if (Piece == "attaque" && porteOuvert)
            {
                Piece = PieceInitiale;
                Jumpscare = true;
                return true;
            }
            return false;
        }
    }
}
