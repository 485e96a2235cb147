/*
 * Delegate type for reporting a list of antipassback entries.
 */
using System.Collections.Generic;

namespace APSAdministrator.VIS
{
    public delegate void ApbStatusChangedEventHandler(object sender, List<APS400nAdministrator.Core.UserAntipassbackInfo> info);
}
