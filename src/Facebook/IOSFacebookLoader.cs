/*
 * Provides the iOS Facebook implementation to the compiled loader base class: the IOSFacebook
 * component from FBComponentFactory, added when it is absent.
 */
using UnityEngine;

namespace Facebook
{
    public class IOSFacebookLoader : global::FB.CompiledFacebookLoader
    {
        #region CompiledFacebookLoader

        public IOSFacebookLoader ()
        {
        }

        #endregion

        #region CompiledFacebookLoader - Required Overrides

        protected override IFacebook fb {
            get {
                return FBComponentFactory.GetComponent<IOSFacebook> (IfNotExist.AddNew);
            }
        }

        #endregion
    }
}
