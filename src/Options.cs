using System.Windows.Forms;
namespace HPIArchiver { public class Options : Form { } public class Extension { } public class HAPIMerger : Form { } }
