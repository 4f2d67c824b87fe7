using Microsoft.VisualBasic.Devices;

namespace OBDANEX.My
{
    // The My namespace of the Visual Basic project: My.Computer comes from the Visual Basic runtime
    internal static class MyProject
    {
        private static readonly Computer _Computer = new Computer();

        internal static Computer Computer
        {
            get
            {
                return _Computer;
            }
        }
    }
}
