/*
 * Exposes one constant monitoring interval value, 1000.0, through a read-only static property.
 */
namespace Bratadex.Debug.Def
{
    public class DEFAULT
    {
        /// <summary>
        /// 監視間隔
        /// </summary>
        public static double INTERVAL
        {
            get
            {
                return 1000.0;//(1秒間隔)
            }
        }
    }
}
