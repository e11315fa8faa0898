# 测试数据：b.xls（B2:C4 有值，D1 为 it's）；shuju.zip 中的 dateoutput_temp.mdb（替身读作 SQLite；202612 没有消息行）；bad.zip 少一张表 tbmzzycb
import os, sqlite3, sys, zipfile
import xlwt

out = sys.argv[1]
os.makedirs(out, exist_ok=True)
book = xlwt.Workbook()
sheet = book.add_sheet('Sheet1')
for r in range(1, 4):
    for c in range(1, 3):
        sheet.write(r, c, (r + 1) * 10 + c + 1)
sheet.write(0, 3, "it's")
book.save(os.path.join(out, 'b.xls'))

def mdb(name, skip):
    path = os.path.join(out, 'dateoutput_temp.mdb')
    if os.path.exists(path):
        os.remove(path)
    db = sqlite3.connect(path)
    db.execute('CREATE TABLE tbsysmsg (MC text, SJ text)')
    db.executemany('INSERT INTO tbsysmsg VALUES (?, ?)', [('kjqfrom', '202611'), ('kjqto', '202612'),
        ('mzrc_202611', '120'), ('zyrc_202611', '30')])
    tables = {'tbxmsr': 'kjq, xmbm, xmlx, sl, je', 'tbxmcb': 'kjq, xmbm, fyys, mzsx, sj', 'tbbzcb': 'kjq, xmbm, fyys, mzsx, sj',
              'tbyyfyzb': 'kjq, fyys, mzsx, sj', 'tbyycbhzb': 'kjq, fyys, mzsx, sj', 'tbmzzycb': 'kjq, mzzy, fyys, mzsx, sj'}
    for table, cols in tables.items():
        if table == skip:
            continue
        db.execute('CREATE TABLE %s (%s)' % (table, cols))
        names = cols.split(', ')
        for kjq in ('202611', '202612'):
            for i in range(2):
                row = [kjq if c == 'kjq' else i + 1.5 if c in ('sl', 'je', 'sj') else 'x%d' % i for c in names]
                db.execute('INSERT INTO %s VALUES (%s)' % (table, ','.join('?' * len(names))), row)
    db.commit()
    db.close()
    with zipfile.ZipFile(os.path.join(out, name), 'w') as z:
        z.write(path, 'dateoutput_temp.mdb')

mdb('shuju.zip', None)
mdb('bad.zip', 'tbmzzycb')
