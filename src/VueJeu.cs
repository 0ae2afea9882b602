/*
 * Runs the game's office window: timers started when the form is first shown raise movement, hour
 * and night events for listeners and drain power, while the door and monitor buttons change state.
 * Twelve Camera objects hold each room's picture path and pan position. CameraAffichee picks the
 * office camera while the monitor is down and the selected one while it is up, and NomPiece,
 * NomCam and Path all read and write through it. Most state setters call Actualiser, which
 * recomputes usage, reloads the picture only when its path changed and refreshes every label and
 * button. BougerAnimatronic places an animatronic's picture and clears its old camera, and a
 * Jumpscare or the end of night 6 stops all timers through Arreter.
 */
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace belviLix
{
    /// <summary>
    /// The office: two doors, the camera monitor, power and the night's clock. Its timers raise the
    /// events that move the animatronics; its controls are built in code.
    /// </summary>
    public class VueJeu : Form, IvueFnaf
    {
        // A night lasts 6 hours of 60 seconds; at usage 1 it takes 36 of the 100 points of power.
        private const double ConsommationParSeconde = 0.1;
        /// <summary>
        /// Pixels the displayed picture moves on each 50 ms pan tick, in the direction held by
        /// _sensPanoramique.
        /// </summary>
        private const int PasPanoramique = 4;
        /// <summary>
        /// Index of the office camera (name "attaque", room "Bureau"), shown whenever the monitor
        /// is down; it is also the number of camera buttons built, so the office gets no button.
        /// </summary>
        private const int IndexBureau = 11;
        /// <summary>
        /// Index of camera 1C, which BougerAnimatronic neither clears nor uses to clear others.
        /// </summary>
        private const int IndexCrique = 2;

        /// <summary>
        /// Filled from two parallel arrays in the constructor, so a camera's place in this list
        /// equals its Id.
        /// </summary>
        private List<Camera> _cameras = new List<Camera>();
        /// <summary>
        /// Selected camera, 0 (1A) at start; it only matters while the monitor is up.
        /// </summary>
        private int _indexCam;
        /// <summary>
        /// Either +1 or -1, shared by every camera, so switching camera keeps the current pan
        /// direction.
        /// </summary>
        private int _sensPanoramique = 1;
        private int _heure;
        private int _nuit = 1;
        private double _power = 100;
        private int _niveauUtilisation;
        private bool _siCameraOuvert;
        private int _interation;
        private bool _porteDroitOuvert = true;
        private bool _porteGaucheOuvert = true;
        private int _jumpscare;
        private bool _bonnieAttaque;
        private bool _chicaAttaque;
        /// <summary>
        /// Path of the picture now loaded in _image; Actualiser compares against it so the file is
        /// not reopened on every refresh.
        /// </summary>
        private string? _pathAffiche;

        /// <summary>
        /// Every timer made by CreerMinuterie. It is internal so the tests can read Enabled, and
        /// the timers stay stopped until Debuter.
        /// </summary>
        internal readonly List<Timer> _minuteries = new List<Timer>();
        private readonly Panel _ecran = new Panel();
        private readonly PictureBox _image = new PictureBox();
        private readonly Label _labelCam = new Label();
        private readonly Label _labelNuit = new Label();
        private readonly Label _labelHeure = new Label();
        private readonly Label _labelPower = new Label();
        private readonly Label _labelUtilisation = new Label();
        private readonly Label _labelBonnie = new Label();
        private readonly Label _labelChica = new Label();
        private readonly Label _labelEtat = new Label();
        private readonly Button _boutonPorteGauche;
        private readonly Button _boutonPorteDroite;
        private readonly Button _boutonCamera;

        public VueJeu()
        {
            Text = "belviLix";
            ClientSize = new Size(1000, 560);
            string[] noms = ["1A", "1B", "1C", "2A", "2B", "3", "4A", "4B", "5", "6", "7", "attaque"];
            string[] pieces = ["Scène", "Salle à manger", "Crique des pirates", "Couloir ouest", "Coin du couloir ouest", "Placard",
                "Couloir est", "Coin du couloir est", "Arrière-scène", "Cuisine", "Toilettes", "Bureau"];
            for (int i = 0; i < noms.Length; i++)
            {
                // Every camera starts on its (0) picture, for index 3 the relative file
                // .\image\cam 2A\cam 2A(0).png.
                _cameras.Add(new Camera(".\\image\\cam " + noms[i] + "\\cam " + noms[i] + "(0).png", 0, -200, pieces[i], noms[i], i));
            }

            _ecran.SetBounds(10, 10, 800, 450);
            // The picture is wider than the 800 pixel panel that clips it; panning moves it by
            // changing its Location.
            _image.Size = new Size(1000, 450);
            _image.SizeMode = PictureBoxSizeMode.StretchImage;
            _ecran.Controls.Add(_image);
            Controls.Add(_ecran);
            Placer(_labelNuit, 820, 10);
            Placer(_labelHeure, 820, 40);
            Placer(_labelPower, 820, 70);
            Placer(_labelUtilisation, 820, 100);
            Placer(_labelCam, 820, 130);
            Placer(_labelBonnie, 10, 510);
            Placer(_labelChica, 610, 510);
            Placer(_labelEtat, 260, 510);
            _labelBonnie.Text = "Bonnie est à la porte gauche !";
            _labelChica.Text = "Chica est à la porte droite !";
            _boutonPorteGauche = CreerBouton(10, 470, BasculerPorteGauche);
            _boutonPorteDroite = CreerBouton(610, 470, BasculerPorteDroite);
            _boutonCamera = CreerBouton(310, 470, BasculerCamera);
            for (int i = 0; i < IndexBureau; i++)
            {
                // A for loop shares one variable across iterations, so capturing i directly would
                // make every button choose index 11.
                int index = i;
                // Three buttons per row, 60 pixels apart, with rows 35 apart: i = 7 gives x = 880
                // and y = 240.
                Button bouton = CreerBouton(820 + i % 3 * 60, 170 + i / 3 * 35, (sender, e) => ChoisirCamera(index));
                bouton.Width = 55;
                bouton.Text = noms[i];
            }

            // Timers are only created here; Debuter starts them once the form is shown.
            CreerMinuterie(5000, TicMouvement);
            CreerMinuterie(3000, TicFreddy);
            CreerMinuterie(60000, TicHeure);
            CreerMinuterie(1000, TicPower);
            CreerMinuterie(50, TicPanoramique);
            Shown += Debuter;
            // Must run after the buttons exist, because Actualiser writes their Text; it also
            // loads the office picture.
            Actualiser();
        }

        /// <summary>
        /// Raised every 5 seconds by TicMouvement; handlers attached elsewhere move the
        /// animatronics.
        /// </summary>
        public event EventHandler? MouvementAnimotronic;
        public event EventHandler? MouvementFreddy;
        public event EventHandler? ChangementHeure;
        public event EventHandler? ChangementNuit;

        internal List<Camera> Cameras { get => _cameras; }
        /// <summary>
        /// With the monitor down this is the office camera, whatever _indexCam holds.
        /// </summary>
        private Camera CameraAffichee { get => _cameras[SiCameraOuvert ? _indexCam : IndexBureau]; }

        public string NomPiece { get => CameraAffichee.NomPiece; set => CameraAffichee.NomPiece = value; }
        public string NomCam { get => CameraAffichee.NomCam; }
        /// <summary>
        /// Writes to whichever camera is displayed, then refreshes so the new picture gets loaded.
        /// </summary>
        public string Path { get => CameraAffichee.Path; set { CameraAffichee.Path = value; Actualiser(); } }
        public int Heure { get => _heure; set { _heure = value; Actualiser(); } }
        public int Nuit { get => _nuit; set { _nuit = value; Actualiser(); } }
        /// <summary>
        /// There is no refresh here, and Actualiser recomputes this value from the doors and
        /// monitor, so a value set from outside lasts only until the next refresh.
        /// </summary>
        public int NiveauUtilisation { get => _niveauUtilisation; set => _niveauUtilisation = value; }
        public int Interation { get => _interation; set => _interation = value; }
        public bool SiCameraOuvert { get => _siCameraOuvert; set { _siCameraOuvert = value; Actualiser(); } }
        public bool PorteDroitOuvert { get => _porteDroitOuvert; set { _porteDroitOuvert = value; Actualiser(); } }
        public bool PorteGaucheOuvert { get => _porteGaucheOuvert; set { _porteGaucheOuvert = value; Actualiser(); } }
        public bool BonnieAttaque { get => _bonnieAttaque; set { _bonnieAttaque = value; Actualiser(); } }
        public bool ChicaAttaque { get => _chicaAttaque; set { _chicaAttaque = value; Actualiser(); } }

        /// <summary>
        /// At 0 both doors open and the monitor goes down; the buttons stay dead until power is back.
        /// </summary>
        public double Power
        {
            get => _power;
            set
            {
                // Math.Max stores exactly 0 when the value falls below it, so the equality test
                // holds: 0.2 minus a 0.3 tick gives 0.
                _power = Math.Max(0, value);
                if (_power == 0)
                {
                    // The fields are written directly, not through their properties, so Actualiser
                    // runs only once below and recomputes usage as 1.
                    _porteGaucheOuvert = true;
                    _porteDroitOuvert = true;
                    _siCameraOuvert = false;
                }
                Actualiser();
            }
        }

        /// <summary>
        /// 1 to 4 means that animatronic got in: the night is lost and every timer stops.
        /// </summary>
        public int Jumpscare
        {
            get => _jumpscare;
            set
            {
                _jumpscare = value;
                // Other values, such as 0, are only stored; 3 picks "Foxy" and ends the night.
                if (value >= 1 && value <= 4)
                {
                    string[] noms = ["Bonnie", "Chica", "Foxy", "Freddy"];
                    Arreter(noms[value - 1] + " est entré dans le bureau : nuit perdue.");
                }
            }
        }

        /// <summary>
        /// One animatronic stands in one camera: the other camera showing its number goes back to its
        /// first picture. 1C holds Foxy's stages alone, so it is neither cleared nor clears another.
        /// </summary>
        public void BougerAnimatronic(string path, int indexCam)
        {
            if (indexCam != IndexCrique)
            {
                // Keeps the suffix from the last '(', such as "(2).png"; the path must contain '('
                // or Substring throws.
                string numero = path.Substring(path.LastIndexOf('('));
                foreach (Camera camera in _cameras)
                {
                    // Each other camera still showing that number goes back to its first picture,
                    // so an animatronic appears on one camera only.
                    if (camera.Id != IndexCrique && camera.Path.EndsWith(numero))
                    {
                        camera.Path = camera.InitialePath;
                    }
                }
            }
            // Set after the clearing loop, so the target keeps the new picture even if it already
            // showed the same number.
            _cameras[indexCam].Path = path;
            Actualiser();
        }

        internal void Debuter(object? sender, EventArgs e)
        {
            // Timers start first, then ChangementNuit is raised once for night 1; TicHeure raises
            // it again for each later night.
            _minuteries.ForEach(minuterie => minuterie.Start());
            ChangementNuit?.Invoke(this, EventArgs.Empty);
        }

        internal void TicMouvement(object? sender, EventArgs e)
        {
            MouvementAnimotronic?.Invoke(this, EventArgs.Empty);
        }

        internal void TicFreddy(object? sender, EventArgs e)
        {
            MouvementFreddy?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// At 6 AM the night is won: the next one begins, or after night 6 the game is won.
        /// </summary>
        internal void TicHeure(object? sender, EventArgs e)
        {
            // Heure goes up before ChangementHeure, so listeners see the new hour, including 6 at
            // the end of a night.
            Heure++;
            ChangementHeure?.Invoke(this, EventArgs.Empty);
            if (Heure < 6)
            {
                return;
            }
            // At 6 AM on night 6, control goes to Arreter instead, and both Nuit and Heure stay at
            // 6.
            if (Nuit < 6)
            {
                // Nuit is raised and power, hour and Interation are reset before ChangementNuit,
                // so listeners start the new night at 12 AM with full power.
                Nuit++;
                Heure = 0;
                Power = 100;
                Interation = 0;
                ChangementNuit?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                Arreter("6 AM : les six nuits sont gagnées !");
            }
        }

        internal void TicPower(object? sender, EventArgs e)
        {
            // Runs every second: usage 3 removes 0.3, taking 100 down to 99.7; the Power setter
            // clamps the result at 0.
            Power -= NiveauUtilisation * ConsommationParSeconde;
        }

        internal void TicPanoramique(object? sender, EventArgs e)
        {
            Camera camera = CameraAffichee;
            // Only the displayed camera pans; each camera keeps its own Position, so it resumes
            // where it was left.
            int x = camera.Position.X + _sensPanoramique * PasPanoramique;
            // Reaching or passing a bound clamps to it and reverses direction, so the next tick
            // moves back inside the range.
            if (x >= camera.MaxDeplacement || x <= camera.MinDeplacement)
            {
                x = Math.Min(Math.Max(x, camera.MinDeplacement), camera.MaxDeplacement);
                _sensPanoramique = -_sensPanoramique;
            }
            camera.Position = new Point(x, camera.Position.Y);
            // Set directly here, since panning changes no state that Actualiser would need to
            // refresh.
            _image.Location = camera.Position;
        }

        internal void BasculerPorteGauche(object? sender, EventArgs e)
        {
            // At 0 power the click is ignored, so the door forced open by the Power setter stays
            // open.
            if (Power > 0)
            {
                PorteGaucheOuvert = !PorteGaucheOuvert;
            }
        }

        internal void BasculerPorteDroite(object? sender, EventArgs e)
        {
            if (Power > 0)
            {
                PorteDroitOuvert = !PorteDroitOuvert;
            }
        }

        internal void BasculerCamera(object? sender, EventArgs e)
        {
            // At 0 power the monitor stays down, as the Power setter left it.
            if (Power > 0)
            {
                SiCameraOuvert = !SiCameraOuvert;
            }
        }

        internal void ChoisirCamera(int index)
        {
            // Stored even while the monitor is down; the choice shows once the monitor is raised.
            _indexCam = index;
            Actualiser();
        }

        private void Arreter(string message)
        {
            // No state is reset: only the timers stop and the message appears.
            _minuteries.ForEach(minuterie => minuterie.Stop());
            _labelEtat.Text = message;
        }

        /// <summary>
        /// Works out the usage and brings every label, button and the picture up to date.
        /// </summary>
        private void Actualiser()
        {
            // Base 1, plus 1 for each closed door and 1 for the raised monitor, so 1 to 4; left
            // door closed with the monitor up gives 3.
            NiveauUtilisation = 1 + (PorteGaucheOuvert ? 0 : 1) + (PorteDroitOuvert ? 0 : 1) + (SiCameraOuvert ? 1 : 0);
            if (Path != _pathAffiche)
            {
                _pathAffiche = Path;
                // The path is relative to the working directory, and a missing file throws here.
                using (FileStream flux = File.OpenRead(Path))
                {
                    // Copying into a new Bitmap lets the stream close, since an image from
                    // Image.FromStream needs its stream kept open.
                    _image.Image = new Bitmap(Image.FromStream(flux));
                }
            }
            _image.Location = CameraAffichee.Position;
            _labelCam.Text = "Cam " + NomCam + " : " + NomPiece;
            _labelNuit.Text = "Nuit " + Nuit;
            // Hour 0 shows as 12 AM.
            _labelHeure.Text = (Heure == 0 ? 12 : Heure) + " AM";
            // Rounded up, so 99.7 shows as 100 % and only exactly 0 shows 0 %.
            _labelPower.Text = "Énergie : " + Math.Ceiling(Power) + " %";
            _labelUtilisation.Text = "Utilisation : " + NiveauUtilisation;
            _labelBonnie.Visible = BonnieAttaque;
            _labelChica.Visible = ChicaAttaque;
            _boutonPorteGauche.Text = PorteGaucheOuvert ? "Fermer la porte gauche" : "Ouvrir la porte gauche";
            _boutonPorteDroite.Text = PorteDroitOuvert ? "Fermer la porte droite" : "Ouvrir la porte droite";
            _boutonCamera.Text = SiCameraOuvert ? "Baisser les caméras" : "Lever les caméras";
        }

        private void Placer(Label label, int x, int y)
        {
            label.SetBounds(x, y, 340, 25);
            Controls.Add(label);
        }

        private Button CreerBouton(int x, int y, EventHandler clic)
        {
            Button bouton = new Button();
            // Every button is 190 by 30; callers change Width afterwards, as the camera buttons
            // do.
            bouton.SetBounds(x, y, 190, 30);
            bouton.Click += clic;
            Controls.Add(bouton);
            return bouton;
        }

        private void CreerMinuterie(int intervalle, EventHandler tic)
        {
            // Created stopped; nothing starts it until Debuter.
            Timer minuterie = new Timer();
            minuterie.Interval = intervalle;
            minuterie.Tick += tic;
            _minuteries.Add(minuterie);
        }
    }
}
