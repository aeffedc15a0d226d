using System;
using System.Collections.Generic;

public static class HDDataSetDef
{
}
