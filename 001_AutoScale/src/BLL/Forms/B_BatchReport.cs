using System;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public class B_BatchReport
    {
    }
}
