// MonoDevelop's default namespace for new classes; ZombieAI and AIControlPanel still name it in a using.
namespace AssemblyCSharp {
}
