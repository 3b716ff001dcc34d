/*
 * Namespaces that some files import but that hold no type the game uses (com.game comes with
 * com.game.module.map, home of AStarUtils).
 */
namespace com.game.utils { }
namespace com.u3d.bases.display.character { }
namespace configdb { }
