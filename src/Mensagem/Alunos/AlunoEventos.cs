/*
 * Event records, each carrying the AlunoDto concerned.
 */
namespace Solribex.Cursos.Mensagem.Alunos;

public sealed record EventoAlunoCriado(AlunoDto Aluno);
public sealed record EventoAlunoAtualizado(AlunoDto Aluno);
public sealed record EventoAlunoExcluido(AlunoDto Aluno);
