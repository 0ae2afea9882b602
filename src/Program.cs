using System.Windows.Forms;

namespace belviLix
{
    internal static class Program
    {
        /// <summary>
        /// The animatronics are listed in the order that ControlleurMouvement reads by fixed index.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            VueJeu vue = new VueJeu();
            List<Animatronic> animatronics = [new Bonnie(0, 0, "1A"), new Chica(1, 0, "1A"), new Foxy(2, 0, "1C"), new Freddy(3, 0, "1A")];
            new ControlleurMouvement(animatronics, vue);
            Application.Run(vue);
        }
    }
}
