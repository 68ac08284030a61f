/*
 * Plain holder for one Anbar record: its integer id, its name and a free-text description.
 */
using System;
namespace IxleMex.MODEL.DATA
{
    public class AnbarDATA
    {
        public int  AnbarId { get; set; }
        public String  AnbarName { get; set; }
        public String  Description { get; set; }
    }
    


}
