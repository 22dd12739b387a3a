/*
 * Abstract collection of timepoint images that subclasses search by type-view code, or by type and
 * view, and refill from a where clause.
 */
using System.Collections.ObjectModel;

namespace Imaging.SQL
{
    public abstract class TimepointImages : Collection<TimepointImage>
    {
        #region Abstract Methods

        public abstract TimepointImage GetImage(string typeView);

        public abstract TimepointImage GetImage(int type, int view);

        public abstract void Load(string where);

        #endregion
    }
}
