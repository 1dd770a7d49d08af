/*
 * The commands that create, replace or delete a student.
 */
namespace Solribex.Cursos.Mensagem.Alunos;

public sealed record AlunoCommandCreate(AlunoDto Dto);
public sealed record AlunoCommandUpdate(AlunoDto Dto);
public sealed record AlunoCommandDelete(int Id);
