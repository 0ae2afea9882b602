/*
 * Holds data for one camera view: an image path, with InitialePath keeping the value given to the
 * constructor, a room name, a camera name, an id and a horizontal movement range. Position starts
 * at (MinDeplacement, 0). No member checks the values it receives.
 */
using System.Drawing;

namespace belviLix
{
    public class Camera
    {
        private string _path;
        private int _maxDeplacement;
        private int _minDeplacement;
        private Point _position;
        private string _nomPiece;
        private string _nomCam;
        private string _initialePath;
        private int _id;

        public Camera(string path, int maxDeplacement, int minDeplacement, string nomPiece, string nomCam, int id)
        {
            Path = path;
            MaxDeplacement = maxDeplacement;
            MinDeplacement = minDeplacement;
            // Position starts at the MinDeplacement end of the range; nothing in this type keeps
            // it between MinDeplacement and MaxDeplacement.
            Position = new Point(MinDeplacement, 0);
            NomPiece = nomPiece;
            NomCam = nomCam;
            InitialePath = path;
            Id = id;
        }
        public string Path { get => _path; set => _path = value; }
        public int MaxDeplacement { get => _maxDeplacement; set => _maxDeplacement = value; }
        public int MinDeplacement { get => _minDeplacement; set => _minDeplacement = value; }
        public Point Position { get => _position; set => _position = value; }
        public string NomPiece { get => _nomPiece; set => _nomPiece = value; }
        public string NomCam { get => _nomCam; set => _nomCam = value; }
        public string InitialePath { get => _initialePath; set => _initialePath = value; }
        public int Id { get => _id; set => _id = value; }
    }
}
