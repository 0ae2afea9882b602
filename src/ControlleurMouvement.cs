/*
 * Connects the characters to the view through events. When the view raises MouvementAnimotronic or
 * MouvementFreddy, the controller moves characters or resolves their attacks. ChangementNuit and
 * ChangementHeure set or raise the AI levels. Each room change a character raises comes back
 * through ChangementCam, which builds an image path from the room and camera id and hands it to
 * the view, or sets attack flags instead. Throughout, list positions 0 to 3 are taken to be
 * Bonnie, Chica, Foxy and Freddy.
 */
using System;
using System.Collections.Generic;

namespace belviLix
{
    public class ControlleurMouvement
    {
        /// <summary>
        /// Positions are fixed: 0 Bonnie, 1 Chica, 2 Foxy, 3 Freddy. Several methods index 3
        /// directly, so a list with fewer than four entries throws there.
        /// </summary>
        private List<Animatronic> _animatronics;
        private IvueFnaf _view;


        public ControlleurMouvement(List<Animatronic> animatronics, IvueFnaf view)
        {
            _animatronics = animatronics;
            _view = view;

            for(int i = 0; i < animatronics.Count; i++)
            {
                // Because of this subscription, ChangementCam runs inside every Piece assignment,
                // so the view learns of a move before ChangerPiece returns.
                _animatronics[i].ChangementPiece += ChangementCam;
            }


            _view.MouvementAnimotronic += OportuniterMouvement;
            _view.MouvementFreddy += OportuniterMouvementFreddy;
            _view.ChangementHeure += ChangementIa;
            _view.ChangementNuit += InitialiserIa;
        }


        /// <summary>
        /// Nights outside 2 to 6 leave all levels as they are, and night 2 leaves Freddy's level
        /// unchanged. On night 4 Freddy's level comes from rng.Next(1, 3), so it is 1 or 2.
        /// </summary>
        private void InitialiserIa(object sender, EventArgs e)
        {
            Random rng = new Random();

            if(_view.Nuit == 2)
            {
                _animatronics[0].NiveauIA = 3; // Bonnie
                _animatronics[1].NiveauIA = 1; // Chica
                _animatronics[2].NiveauIA = 1; // Foxy
            }
            else if(_view.Nuit == 3)
            {
                _animatronics[0].NiveauIA = 3; // Bonnie
                _animatronics[1].NiveauIA = 5; // Chica
                _animatronics[2].NiveauIA = 2; // Foxy
                _animatronics[3].NiveauIA = 1; // Freddy
            }
            else if(_view.Nuit == 4)
            {
                _animatronics[0].NiveauIA = 2; // Bonnie
                _animatronics[1].NiveauIA = 4; // Chica
                _animatronics[2].NiveauIA = 6; // Foxy
                _animatronics[3].NiveauIA = rng.Next(1, 3); // Freddy
            }        
            else if(_view.Nuit == 5)
            {
                _animatronics[0].NiveauIA = 5; // Bonnie
                _animatronics[1].NiveauIA = 7; // Chica
                _animatronics[2].NiveauIA = 5; // Foxy
                _animatronics[3].NiveauIA = 3; // Freddy

            }
            else if(_view.Nuit == 6)
            {
                _animatronics[0].NiveauIA = 10; // Bonnie
                _animatronics[1].NiveauIA = 12; // Chica
                _animatronics[2].NiveauIA = 6; // Foxy
                _animatronics[3].NiveauIA = 4; // Freddy
            }


        }

        /// <summary>
        /// Each event raises levels by 1: at hour 2 only Bonnie, at hours 3 and 4 Bonnie, Chica and
        /// Foxy. If the event fires once per hour, Bonnie gains 3 over hours 2 to 4 and the other
        /// two gain 2.
        /// </summary>
        private void ChangementIa(object sender, EventArgs e)
        {
            if (_view.Heure == 2)
            {
                _animatronics[0].NiveauIA++; // Bonnie
            } else if(_view.Heure == 3 || _view.Heure == 4) 
            {               
                _animatronics[0].NiveauIA++; // Bonnie
                _animatronics[1].NiveauIA++; // Chica
                _animatronics[2].NiveauIA++; // Foxy
            }
        }



        public void OportuniterMouvement(object sender, EventArgs e)
        {
            // Count - 1 skips the last entry, Freddy, who has his own event. The return exits the
            // whole method, not just this character; Foxy, at index 2, is the last entry this loop
            // visits.
            for (int i = 0; i < _animatronics.Count - 1; i++)
            {
                if(_animatronics[i].CamStall && _view.SiCameraOuvert)
                {
                    return;
                }

                if (_animatronics[i].Piece != "attaque")
                {
                    _animatronics[i].ChangerPiece();                    
                }
                else
                {
                    Attaque(i);
                }
            }
        }

        /// <summary>
        /// Bonnie (0) and Foxy (2) check the left door, the others the right door. After a failed
        /// attack the character tries to move away through ChangerPiece, whose roll may fail. For
        /// Foxy only, a failed attack also costs power: 1, then 5, then 10 as Interation goes 0, 1,
        /// 2; from 3 on Interation only counts up. The view's Jumpscare becomes i + 1, for example
        /// 3 for Foxy.
        /// </summary>
        public void Attaque(int i) {
            bool attaqueReussie = false;
            if (i == 0 || i == 2)
            {
                attaqueReussie = _animatronics[i].Attaquer(_view.PorteGaucheOuvert);
            }
            else
            {
                attaqueReussie = _animatronics[i].Attaquer(_view.PorteDroitOuvert);
            }

            if (!attaqueReussie)
            {
                _animatronics[i].ChangerPiece();
                if (i == 2)
                {
                    if (_view.Interation == 0)
                        _view.Power -= 1;
                    else if (_view.Interation == 1)
                        _view.Power -= 5;
                    else if (_view.Interation == 2)
                        _view.Power -= 10;
                    _view.Interation++;
                }               
            }
            if (_animatronics[i].Jumpscare)
            {
                _view.Jumpscare = i + 1;
            }
        }
        public void OportuniterMouvementFreddy(object sender, EventArgs e)
        {
            // Freddy stays still while the camera is open on the camera whose name equals his
            // room.
            if(_view.SiCameraOuvert && _view.NomCam == _animatronics[3].Piece)
            {
                return;
            }
            if (_animatronics[3].Piece != "attaque")
            {
                _animatronics[3].ChangerPiece();
            }
            else
            {
                // Freddy attacks through the right door, and his jumpscare number is 4.
                if (!_animatronics[3].Attaquer(_view.PorteDroitOuvert))
                {
                    _animatronics[3].ChangerPiece();
                }
                if (_animatronics[3].Jumpscare)
                {
                    _view.Jumpscare = 4;
                }
            }
        }
        
        /// <summary>
        /// Chooses the character by the runtime type of sender. Bonnie, Chica and Freddy use the
        /// three-argument overload with image ids 2, 3 and 4 and the camera slot from
        /// TransformerPieceIndex.
        /// </summary>
        public void ChangementCam(object sender, EventArgs e)
        {
            if(sender is Bonnie)
            {
                int index = TransformerPieceIndex(_animatronics[0].Piece);
                AfficherMouvement(0, 2, index);
            }
            else if(sender is Chica)
            {
                int index = TransformerPieceIndex(_animatronics[1].Piece);
                AfficherMouvement(1, 3, index);
            }
            else if(sender is Foxy)
            {
                // Foxy's pictures use ids 0 to 3 from his room, always shown with the "1C" image
                // folder; id 4 is his attack.
                if(_animatronics[2].Piece == "attaque")
                {
                    AfficherMouvement(2, 4);
                }
                else if(_animatronics[2].Piece == "1C")
                {
                    AfficherMouvement(2, 0);
                }
                else
                {
                    // Convert.ToInt32 throws FormatException for any room name that is not
                    // numeric.
                    AfficherMouvement(2, Convert.ToInt32(_animatronics[2].Piece));
                }
            } else if(sender is Freddy)
            {
                int index = TransformerPieceIndex(_animatronics[3].Piece);
                AfficherMouvement(3, 4, index);
            }


            
        }
            


        /// <summary>
        /// Overload used only for Foxy: the image always comes from the "1C" folder, and i is
        /// passed as BougerAnimatronic's second argument.
        /// </summary>
        public void AfficherMouvement(int i, int id)
        {
            // Foxy's attack room passes 4: he attacks as soon as he gets there.
            if(id == 4)
            {
                Attaque(2);
            }
            else
            {
                _view.BougerAnimatronic(ChercherPath("1C",id), i ); 
            }
        }

        /// <summary>
        /// For Bonnie or Chica in "attaque", only the view's attack flag is set and no image moves;
        /// any other room clears the flag. Freddy in "attaque" falls through and gets the "cam
        /// attaque" image with slot 11.
        /// </summary>
        public void AfficherMouvement(int i, int id, int index)
        {


            if(_animatronics[i].Piece == "attaque")
            {
                if(i == 0)
                {
                    _view.BonnieAttaque = true;
                    return;
                }
                else if(i == 1)
                {
                    _view.ChicaAttaque = true;
                    return;
                }                
            }
            else
            {
                if(i == 0)
                {
                    _view.BonnieAttaque = false;
                }
                else if(i == 1)
                {
                    _view.ChicaAttaque = false;
                }
            }


            _view.BougerAnimatronic(ChercherPath(_animatronics[i].Piece, id), index);
        }

        /// <summary>
        /// Example: ("2A", 2) gives ".\image\cam 2A\cam 2A(2).png", a relative path with backslash
        /// separators.
        /// </summary>
        public string ChercherPath(string cam, int animatronic)
        {
            return ".\\image\\cam " + cam + "\\cam " + cam + "(" + animatronic + ").png";
        }

        /// <summary>
        /// No room returns 2. "1C" and Foxy's numeric rooms throw ArgumentOutOfRangeException, so
        /// only rooms from the Bonnie, Chica and Freddy routes get through.
        /// </summary>
        public int TransformerPieceIndex(string piece)
        {
            if (piece == "1A")            
                return 0;
            if (piece == "1B")
                return 1;
            if (piece == "2A")
                return 3;
            if(piece == "2B")
                return 4;
            if(piece == "3")
                return 5;
            if(piece == "4A")
                return 6;
            if (piece == "4B")
                return 7;
            if (piece == "5")
                return 8;
            if(piece == "6")
                return 9;
            if(piece == "7")
                return 10;
            if (piece == "attaque")
                return 11;
            throw new ArgumentOutOfRangeException("l'animatronic se déplace vers un piece qui n'existe pas");
        }
            
    }
}
