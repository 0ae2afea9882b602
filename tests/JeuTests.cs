/*
 * xUnit tests build the window and the movement controller as Main does, then call the tick and
 * button handlers directly instead of waiting for timers. They check the window's state and the
 * animatronics' rooms and levels. Jeu lets a test swap in one animatronic, built with 20 where
 * Main passes 0, in place of the default one at its index. The assembly attribute turns off
 * parallel runs of test collections.
 */
using belviLix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belviLix.Tests
{
    public class JeuTests
    {
        /// <summary>
        /// Joins the window, the animatronics and the controller as Main does; an animatronic given
        /// here takes the place of the one at its index.
        /// </summary>
        private static VueJeu Jeu(out List<Animatronic> animatronics, Animatronic? remplacant = null)
        {
            animatronics = [new Bonnie(0, 0, "1A"), new Chica(1, 0, "1A"), new Foxy(2, 0, "1C"), new Freddy(3, 0, "1A")];
            if (remplacant != null)
            {
                // Relies on Index matching the list order: Bonnie 0, Chica 1, Foxy 2, Freddy 3.
                animatronics[remplacant.Index] = remplacant;
            }
            VueJeu vue = new VueJeu();
            // The controller is not stored; tests reach it only through the window's handlers.
            new ControlleurMouvement(animatronics, vue);
            return vue;
        }

        [Fact]
        public void LaPartieCommenceANuit1SurLeBureau()
        {
            VueJeu vue = Jeu(out _);
            // Debuter starts every timer, which the last assertion checks; the office picture
            // shows because the monitor is down.
            vue.Debuter(vue, EventArgs.Empty);

            Assert.Equal(1, vue.Nuit);
            Assert.Equal(0, vue.Heure);
            Assert.Equal(100, vue.Power);
            Assert.Equal(1, vue.NiveauUtilisation);
            Assert.True(vue.PorteGaucheOuvert && vue.PorteDroitOuvert);
            Assert.False(vue.SiCameraOuvert);
            Assert.Equal(".\\image\\cam attaque\\cam attaque(0).png", vue.Path);
            Assert.All(vue._minuteries, minuterie => Assert.True(minuterie.Enabled));
        }

        [Fact]
        public void UnMouvementSAfficheSurSaCameraEtRendLaPrecedente()
        {
            VueJeu vue = Jeu(out List<Animatronic> animatronics, new Bonnie(0, 20, "1A"));
            vue.BasculerCamera(vue, EventArgs.Empty);
            // Monitor up on camera 1 (1B), so vue.Path follows 1B.
            vue.ChoisirCamera(1);

            vue.TicMouvement(vue, EventArgs.Empty);
            Assert.Equal(".\\image\\cam 1B\\cam 1B(2).png", vue.Path);

            vue.TicMouvement(vue, EventArgs.Empty);
            // From 1B Bonnie goes either to 5 (camera 8) or to 3 (camera 5), so the test reads
            // which before checking.
            int index = animatronics[0].Piece == "5" ? 8 : 5;
            // 1B returns to its first picture, the new camera shows (2), and 1C stays untouched.
            Assert.Equal(vue.Cameras[1].InitialePath, vue.Path);
            Assert.EndsWith("(2).png", vue.Cameras[index].Path);
            Assert.Equal(vue.Cameras[2].InitialePath, vue.Cameras[2].Path);
        }

        [Fact]
        public void FoxyAttendTantQueLeMoniteurEstLeve()
        {
            VueJeu vue = Jeu(out List<Animatronic> animatronics, new Foxy(2, 20, "1C"));
            // With the monitor raised Foxy stays in 1C; once it is lowered he moves to 1 and 1C
            // shows its (1) picture.
            vue.BasculerCamera(vue, EventArgs.Empty);
            vue.TicMouvement(vue, EventArgs.Empty);
            Assert.Equal("1C", animatronics[2].Piece);

            vue.BasculerCamera(vue, EventArgs.Empty);
            vue.TicMouvement(vue, EventArgs.Empty);
            Assert.Equal("1", animatronics[2].Piece);
            Assert.Equal(".\\image\\cam 1C\\cam 1C(1).png", vue.Cameras[2].Path);
        }

        [Fact]
        public void FreddyAttendTantQuOnLeRegarde()
        {
            VueJeu vue = Jeu(out List<Animatronic> animatronics, new Freddy(3, 20, "1A"));
            // The monitor is up on the default camera 0 (1A), where Freddy stands, so he does not
            // move; watching 1B instead lets him reach it, shown with picture (4).
            vue.BasculerCamera(vue, EventArgs.Empty);
            vue.TicFreddy(vue, EventArgs.Empty);
            Assert.Equal("1A", animatronics[3].Piece);

            vue.ChoisirCamera(1);
            vue.TicFreddy(vue, EventArgs.Empty);
            Assert.Equal("1B", animatronics[3].Piece);
            Assert.Equal(".\\image\\cam 1B\\cam 1B(4).png", vue.Path);
        }

        [Fact]
        public void ChaquePorteRenvoieSonAttaqueEtOuverteFinitLaNuit()
        {
            // Factories give each run a fresh attacker already at "attaque". Bonnie comes by the
            // left door and Chica and Freddy by the right, and the matching closed door sends each
            // one to retours[i].
            Func<Animatronic>[] attaquants = [() => new Bonnie(0, 20, "attaque"), () => new Chica(1, 20, "attaque"), () => new Freddy(3, 20, "attaque")];
            string[] retours = ["2B", "4B", "4B"];
            bool[] parLaGauche = [true, false, false];
            for (int i = 0; i < attaquants.Length; i++)
            {
                foreach (bool porteFermeeAGauche in new[] { true, false })
                {
                    Animatronic attaquant = attaquants[i]();
                    VueJeu vue = Jeu(out _, attaquant);
                    // Timers must be running so the Enabled checks below can tell whether the
                    // night stopped.
                    vue.Debuter(vue, EventArgs.Empty);
                    if (porteFermeeAGauche)
                    {
                        vue.BasculerPorteGauche(vue, EventArgs.Empty);
                    }
                    else
                    {
                        vue.BasculerPorteDroite(vue, EventArgs.Empty);
                    }

                    if (attaquant is Freddy)
                    {
                        vue.TicFreddy(vue, EventArgs.Empty);
                    }
                    else
                    {
                        vue.TicMouvement(vue, EventArgs.Empty);
                    }

                    if (porteFermeeAGauche == parLaGauche[i])
                    {
                        Assert.Equal(0, vue.Jumpscare);
                        Assert.Equal(retours[i], attaquant.Piece);
                        Assert.All(vue._minuteries, minuterie => Assert.True(minuterie.Enabled));
                    }
                    else
                    {
                        // Jumpscare is Index + 1, for example 2 for Chica, and every timer stops.
                        Assert.Equal(attaquant.Index + 1, vue.Jumpscare);
                        Assert.All(vue._minuteries, minuterie => Assert.False(minuterie.Enabled));
                    }
                }
            }
        }

        [Fact]
        public void FoxyAttaqueDesQuIlArriveALaPorteGauche()
        {
            VueJeu vue = Jeu(out List<Animatronic> animatronics, new Foxy(2, 20, "3"));
            vue.BasculerPorteGauche(vue, EventArgs.Empty);
            // With the left door closed there is no attack: Foxy goes back to 1, and power drops
            // from 100 to 99 without any TicPower call, so the cost comes from the movement
            // handling.
            vue.TicMouvement(vue, EventArgs.Empty);
            Assert.Equal(0, vue.Jumpscare);
            Assert.Equal("1", animatronics[2].Piece);
            Assert.Equal(99, vue.Power, 6);

            vue = Jeu(out animatronics, new Foxy(2, 20, "3"));
            vue.BasculerPorteDroite(vue, EventArgs.Empty);
            vue.TicMouvement(vue, EventArgs.Empty);
            // Closing the other door lets him in, and Jumpscare 3 names Foxy.
            Assert.Equal(3, vue.Jumpscare);
        }

        [Fact]
        public void LesRoutesQuittentLesCouloirs()
        {
            // Repeated 30 times so each room change is checked over many calls, and only the
            // listed exits are accepted.
            for (int essai = 0; essai < 30; essai++)
            {
                Bonnie bonnie = new Bonnie(0, 20, "2A");
                bonnie.ChangerPiece();
                Assert.Contains(bonnie.Piece, new[] { "2B", "attaque" });

                Freddy freddy = new Freddy(3, 20, "4B");
                freddy.ChangerPiece();
                Assert.Contains(freddy.Piece, new[] { "7", "attaque" });
            }
        }

        [Fact]
        public void DeuxHeuresMonteBonnieEtSixHeuresOuvreLaNuit2()
        {
            VueJeu vue = Jeu(out List<Animatronic> animatronics);
            // Debuter is not called, so no ChangementNuit runs; two hours raise Bonnie to 1 while
            // Chica stays at 0.
            vue.TicHeure(vue, EventArgs.Empty);
            vue.TicHeure(vue, EventArgs.Empty);
            Assert.Equal(2, vue.Heure);
            Assert.Equal(1, animatronics[0].NiveauIA);
            Assert.Equal(0, animatronics[1].NiveauIA);

            // Moved off their defaults so the reset at 6 AM can be seen.
            vue.Power = 40;
            vue.Interation = 2;
            for (int heure = 2; heure < 6; heure++)
            {
                vue.TicHeure(vue, EventArgs.Empty);
            }
            Assert.Equal(2, vue.Nuit);
            Assert.Equal(0, vue.Heure);
            Assert.Equal(100, vue.Power);
            Assert.Equal(0, vue.Interation);
            // Night 2 starts Bonnie, Chica and Foxy at 3, 1 and 1.
            Assert.Equal(new[] { 3, 1, 1 }, animatronics.Take(3).Select(animatronic => animatronic.NiveauIA));
        }

        [Fact]
        public void LesNuits2A6GardentLeursNiveauxJusquALaVictoire()
        {
            VueJeu vue = Jeu(out List<Animatronic> animatronics);
            vue.Debuter(vue, EventArgs.Empty);
            // Starting levels for nights 2 to 6; by hour 4 each has grown by 3, 2 and 2, so night
            // 3 expects 6, 7 and 4.
            int[][] niveaux = [[3, 1, 1], [3, 5, 2], [2, 4, 6], [5, 7, 5], [10, 12, 6]];
            // Six ticks per night, 36 in all; the last tick of night 6 ends the game.
            for (int nuit = 1; nuit <= 6; nuit++)
            {
                for (int heure = 0; heure < 6; heure++)
                {
                    if (nuit > 1 && heure == 4)
                    {
                        int[] attendu = niveaux[nuit - 2];
                        Assert.Equal(new[] { attendu[0] + 3, attendu[1] + 2, attendu[2] + 2 }, animatronics.Take(3).Select(animatronic => animatronic.NiveauIA));
                    }
                    vue.TicHeure(vue, EventArgs.Empty);
                }
            }
            // Nuit stays at 6 and every timer has stopped.
            Assert.Equal(6, vue.Nuit);
            Assert.All(vue._minuteries, minuterie => Assert.False(minuterie.Enabled));
        }

        [Fact]
        public void LePowerBaisseSelonLUtilisationEtOuvreToutAZero()
        {
            VueJeu vue = Jeu(out _);
            // Left door closed and monitor up give usage 3, so one second costs 0.3.
            vue.BasculerPorteGauche(vue, EventArgs.Empty);
            vue.BasculerCamera(vue, EventArgs.Empty);
            Assert.Equal(3, vue.NiveauUtilisation);
            vue.TicPower(vue, EventArgs.Empty);
            Assert.Equal(99.7, vue.Power, 6);

            // 0.2 minus 0.3 clamps to 0, which opens the left door, lowers the monitor and sets
            // usage to 1; the right door button is then ignored.
            vue.Power = 0.2;
            vue.TicPower(vue, EventArgs.Empty);
            Assert.Equal(0, vue.Power);
            Assert.True(vue.PorteGaucheOuvert);
            Assert.False(vue.SiCameraOuvert);
            Assert.Equal(1, vue.NiveauUtilisation);
            vue.BasculerPorteDroite(vue, EventArgs.Empty);
            Assert.True(vue.PorteDroitOuvert);
        }

        [Fact]
        public void LePanoramiqueResteDansSonIntervalle()
        {
            VueJeu vue = Jeu(out _);
            // Index 11 is the office camera, displayed because the monitor is down.
            Camera bureau = vue.Cameras[11];
            HashSet<int> positions = new HashSet<int>();
            // 200 ticks of 4 pixels must stay within bounds and touch both ends, which checks both
            // the clamp and the reversal.
            for (int tic = 0; tic < 200; tic++)
            {
                vue.TicPanoramique(vue, EventArgs.Empty);
                Assert.InRange(bureau.Position.X, bureau.MinDeplacement, bureau.MaxDeplacement);
                positions.Add(bureau.Position.X);
            }
            Assert.Contains(bureau.MinDeplacement, positions);
            Assert.Contains(bureau.MaxDeplacement, positions);
        }
    }
}
