// Stand-in for the LightningBolt effect (DigitalRuby.LightningBolt): a bolt drawn between two
// objects; it holds the two ends, nothing is drawn.
using UnityEngine;

namespace DigitalRuby.LightningBolt
{
    public class LightningBoltScript : MonoBehaviour
    {
        public GameObject StartObject;
        public GameObject EndObject;
    }
}
