/*
 * Defines what the controller needs from the view: game state it reads or writes (hour, night,
 * power, door and camera states, attack flags, the jumpscare number), four events that drive moves
 * and AI levels, and BougerAnimatronic, which receives an image path and a camera slot.
 */
namespace belviLix;

public interface IvueFnaf
{
    public string NomPiece { get; set; }
    public string NomCam { get; }
    public int Heure { get; set; }
    public int Nuit { get; set; }
    public double Power { get; set; }
    public int NiveauUtilisation { get; set; }
    public bool SiCameraOuvert { get; set; }
    public string Path { get; set; }
    /// <summary>
    /// The controller reads 0, 1 and 2 here to choose Foxy's power cost and adds 1 after each
    /// failed Foxy attack.
    /// </summary>
    public int Interation { get; set; }
    public event EventHandler? MouvementAnimotronic;
    public event EventHandler? MouvementFreddy;
    public event EventHandler? ChangementHeure;
    public event EventHandler? ChangementNuit;
    public bool PorteDroitOuvert { get; set; }
    public bool PorteGaucheOuvert { get; set; }
    /// <summary>
    /// The controller writes the attacker's list position plus one: 1 Bonnie, 2 Chica, 3 Foxy, 4
    /// Freddy.
    /// </summary>
    public int Jumpscare { get; set; }
    public bool BonnieAttaque { get; set; }
    public bool ChicaAttaque { get; set; }
 
    public void BougerAnimatronic(string path, int indexCam);
    

}
