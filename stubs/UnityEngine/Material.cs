// Stand-in for Unity's Material (UnityEngine): named float properties.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
    }
}
