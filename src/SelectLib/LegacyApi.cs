/*
 * Bundles the KCRate and TechData objects behind one COM-visible legacy interface. Instances come
 * only from GetLegacyApi, and the constructor fetches both objects once, so each getter returns
 * the reference stored at construction.
 */
using System.Runtime.InteropServices;

namespace SelectLib
{
    // This is COM friendly object

    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    internal class LegacyApi : ILegacyAPI
    {
        private IKCRate _kcrate;
        private ITechData _techData;


        private LegacyApi(){
            _kcrate = SelectLib.KCRate.GetKCRate();
            _techData = SelectLib.TechData.GetTechData();
        }


        internal static LegacyApi GetLegacyApi(){
            return new LegacyApi();
        }

        public IKCRate KCRate{
            get
            {
                return _kcrate;
            }
        }

        public ITechData TechData
        {
            get
            {
                return _techData;
            }
        }
    }
}
