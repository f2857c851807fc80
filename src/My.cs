using System.Windows.Forms;

namespace HPIArchiver.My
{
    /// <summary>
    /// The My namespace of the Visual Basic original: the computer's file system and the forms'
    /// default instances.
    /// </summary>
    internal static class MyProject
    {
        public static readonly Microsoft.VisualBasic.Devices.Computer Computer = new Microsoft.VisualBasic.Devices.Computer();

        internal static class Forms
        {
            private static MainForm _MainForm;
            private static Options _Options;
            private static About _About;
            private static HAPIMerger _HAPIMerger;

            public static MainForm MainForm { get { return Instance(ref _MainForm); } }
            public static Options Options { get { return Instance(ref _Options); } }
            public static About About { get { return Instance(ref _About); } }
            public static HAPIMerger HAPIMerger { get { return Instance(ref _HAPIMerger); } }

            // A default instance is made anew the first time and after its window was closed.
            private static T Instance<T>(ref T form) where T : Form, new()
            {
                if (form is null || form.IsDisposed)
                {
                    form = new T();
                }

                return form;
            }
        }
    }
}
