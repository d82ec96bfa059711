/// <summary>
/// Twelve named effect types, numbered 0 to 11 in declaration order.
/// </summary>
public enum F3DFXType{
Vulcan,
SoloGun,
Sniper,
ShotGun,
Seeker,
RailGun,
PlasmaGun,
PlasmaBeam,
PlasmaBeamHeavy,
LightningGun,
FlameRed,
LaserImpulse,
}
