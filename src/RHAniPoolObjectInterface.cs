/*
 * Marks an object kept in RHAnimPoolingManager's pool (RHAnimPoolObjOneAniType). The pool only
 * stores it; nothing is called through the interface.
 */
public interface RHAniPoolObjectInterface
{
}
