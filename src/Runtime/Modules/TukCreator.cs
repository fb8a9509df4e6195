/*
 * Instantiates the prefab under Resources/Prefabs with the given name at pos, unrotated, and
 * initialises its Tuk component with that name and the noPos1 flag.
 */
using Project.Framework;
using UnityEngine;

namespace Runtime.Modules
{
    public class TukCreator : MonoSingleton<TukCreator>
    {
        public Tuk CreateTuk(string tukName, Vector2 pos, bool noPos1 = false)
        {
            GameObject tukObject = Instantiate((GameObject)Resources.Load("Prefabs/" + tukName, typeof(GameObject)),
                pos,
                Quaternion.identity);
            var tuk = tukObject.GetComponent<Tuk>();
            tuk.Init(tukName, noPos1);
            return tuk;
        }
    }
}
