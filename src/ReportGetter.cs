using System;
using OfficeOpenXml;

namespace ReportGetterApp
{
    class ReportGetter
    {
        RRO_Info RRO;
        /// <summary>
        /// The two dates are taken but not stored.
        /// </summary>
        public ReportGetter(RRO_Info RRO, DateTime dt1, DateTime dt2)
        {
            this.RRO = RRO;
        }

        

        public void GetReport(RRO_Info RRO, DateTime dt1, DateTime dt2)
        {
        }
    }
}
