/*
 * The ad bridge that AdMobManager implements. Every caller uses AdMobManager itself, so
 * nothing is called through the interface.
 */
public interface IRH_AdMob
{
}
