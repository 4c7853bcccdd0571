using System;

namespace Bratadex.TeltaNix.Event
{
    /// <summary>
    /// VelrinixData 로딩 이벤트 핸들러
    /// </summary>
    public delegate void VelrinixDataLoadingEventHandler(object sender, VelrinixDataLoadingEventArgs e);
}
