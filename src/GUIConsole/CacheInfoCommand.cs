/*
 * Adds a console command labelled CacheInfo when the component wakes. Running it reads three sizes
 * from Unity's Caching API: the space occupied, the free space and the maximum available disk
 * space. It formats each in bytes, KB and MB and logs the lines as one block through
 * ConsoleContext.
 */
using System.Text;
using UnityEngine;

namespace GUIConsole
{
    [AddComponentMenu("GUIConsole/CacheInfo")]
    public class CacheInfoCommand : MonoBehaviour
    {


        // Use this for initialization
        void Awake()
        {
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand { Label = "CacheInfo",
                Method = () =>
                {
                    DoCacheInfo();
                } });
        }


        void DoCacheInfo()
        {
            var builder = new StringBuilder();
            long fileSize = Caching.spaceOccupied;
            // Integer division truncates at each step: 1,500,000 bytes gives 1464 KB and then 1
            // MB.
            long KBfileSize = fileSize / 1024;
            long MBfileSize = KBfileSize / 1024;
            builder.AppendFormat("Space Ocupied: {0} Bytes  {1} Kb  {2} Mb\n", fileSize, KBfileSize, MBfileSize);
            // The same three locals are reused for each figure, so each AppendFormat must run
            // before they are overwritten.
            fileSize = Caching.spaceFree;
            KBfileSize = fileSize / 1024;
            MBfileSize = KBfileSize / 1024;
            builder.AppendFormat("spaceFree:  {0} Bytes  {1} Kb  {2} Mb\n", fileSize, KBfileSize, MBfileSize);
            fileSize = Caching.maximumAvailableDiskSpace;
            KBfileSize = fileSize / 1024;
            MBfileSize = KBfileSize / 1024;
            builder.AppendFormat("maximumAvailableDiskSpace :  {0} Bytes  {1} Kb  {2} Mb\n", fileSize, KBfileSize, MBfileSize);
            ConsoleContext.Instance.LogOutput(builder.ToString());
        }  

    }
}
