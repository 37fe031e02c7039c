using System;
using TELRIFEN;
using UnityEngine;

// Starts TELRIFENLogger, prints every report it builds, then logs a caught exception through
// Debug.
TELRIFENLogger.Init("my-api-key", "1.0.3");
TELRIFENLogger.ReportBuilt += report => Console.WriteLine(report);
try
{
    throw new InvalidOperationException("tile grid not ready");
}
catch (Exception e)
{
    Debug.LogException(e);
}
