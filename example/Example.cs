#:project ../src/Rotator.csproj
// Homes the rotors (PORT), moves them to H,V (PORT H V) or by H,V (PORT H V by).
using QUAMENIX.Rotator;

var rotator = new RotatorControl(args[0]);
if (args.Length == 1) rotator.HomeAxes();
else rotator.MoveDegrees(float.Parse(args[1]), float.Parse(args[2]), args.Length == 3);
