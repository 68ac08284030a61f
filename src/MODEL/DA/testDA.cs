/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class testDA
    {
        public testDA()
        {
        }
    }
}
