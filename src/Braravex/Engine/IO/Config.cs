/*
 * Base type for configuration objects, carrying only a readonly name that ToString shows for
 * debugging.
 */
namespace Braravex.Engine.IO {

    /// <summary>
    /// 
    /// Base/Abstract class for a Game Config
    /// A Config is an Object that doesn't store user specific Data, but returns the same Information independent of the user
    /// (Example: String Resources, Names of Items, Cosmetics, etc...)
    /// 
    /// </summary>

    public class Config {

        public readonly string name;
        
        #region CORE

        /// <summary>
        /// Protected, so only a subclass can create a Config; the name is fixed here and cannot
        /// change afterwards.
        /// </summary>
        protected Config (string name) {
            this.name = name;
        }

        #endregion

        #region DEBUGGING

        public override string ToString() {
            return string.Format("[Config: name={0}]",name);
        }

        #endregion
    }

}
