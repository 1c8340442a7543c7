// Stand-in for the Unity engine: TextMesh Pro's UI text, printed each time it is set.
using System;

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        private string shown;

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                Console.WriteLine(value);
            }
        }
    }
}
